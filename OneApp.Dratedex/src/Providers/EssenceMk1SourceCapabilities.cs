using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

namespace OneApp.Dratedex.Providers;

/// <summary>
/// Source capabilities of the first JalnoRo Essence. Nothing in the code sets them apart from a networked
/// product's, so they are the standard ones.
/// </summary>
public class EssenceMk1SourceCapabilities : StandardCapabilities
{
}
