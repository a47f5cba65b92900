using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

namespace OneApp.Dratedex.Providers;

/// <summary>
/// Source capabilities of the JalnoRo Moment. Nothing in the code sets them apart from a networked
/// product's, so they are the standard ones.
/// </summary>
public class MomentSourceCapabilities : StandardCapabilities
{
}
