using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

namespace OneApp.Mozart.Providers;

/// <summary>
/// Provides the <see cref="SourceCapabilitiesBase"/> of a Mozart product's active source: the
/// standard player controls for every source type, and the default ones when there is no source.
/// </summary>
public static class MozartCapabilityProvider
{
    /// <param name="activeSource">The active <see cref="Source"/>.</param>
    /// <param name="productType">The associated <see cref="ProductType"/>; in case the <see cref="Source.Product"/> should not be present.</param>
    public static SourceCapabilitiesBase CreateSourceCapabilities(Source activeSource, ProductType productType)
    {
        if (productType == null && activeSource?.Product == null || activeSource == null || activeSource.SourceType == SourceType.None)
        {
            var defaultCapabilities = new DefaultCapabilities();
            defaultCapabilities.SetupCapabilities(activeSource, SourceType.None);
            return defaultCapabilities;
        }

        var capabilities = new StandardCapabilities();
        capabilities.SetupCapabilities(activeSource, activeSource.SourceType);
        return capabilities;
    }
}
