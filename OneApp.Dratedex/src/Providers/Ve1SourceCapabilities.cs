using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

namespace OneApp.Dratedex.Providers;

/// <summary>
/// Source capabilities of televisions on VideoEngine1. Nothing in the code sets them apart from a networked
/// product's, so they are the standard ones.
/// </summary>
public class Ve1SourceCapabilities : StandardCapabilities
{
}
