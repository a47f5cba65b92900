using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

namespace OneApp.SharedPortableAudio.Providers;

/// <summary>
/// Provides <see cref="SourceCapabilitiesBase"/> for a given source type.
/// In general, a <see cref="DefaultCapabilities"/> instance is provided,
/// however, some models have a battery icon in the source list
/// for specific source types, and so, those models need special "capability"
/// handling.
/// </summary>
public static class PortableCapabilityProvider
{
    public static SourceCapabilitiesBase CreateSourceCapabilities(Source activeSource, ProductType productType)
    {
        // Fall back to default capabilities when there is no product type, no source, or an
        // undefined source type.
        if (productType == null || activeSource == null || activeSource.SourceType == SourceType.Undefined)
        {
            var defaultSourceCapabilities = new DefaultCapabilities();
            defaultSourceCapabilities.SetupCapabilities(activeSource, SourceType.Undefined);
            return defaultSourceCapabilities;
        }

        var capabilities = CreateCapabilities(productType);
        capabilities.SetupCapabilities(activeSource, activeSource.SourceType);
        return capabilities;
    }

    /// <summary>
    /// The three Satellite software variants get PortableCapabilties, and every other software type
    /// gets StandardCapabilities.
    /// </summary>
    private static SourceCapabilitiesBase CreateCapabilities(ProductType productType)
    {
        return productType.ProductSoftware switch
        {
            ProductSoftware.SatelliteS3 or ProductSoftware.SatelliteP6 or ProductSoftware.SatelliteA1 =>
                new PortableCapabilties(),
            _ => new StandardCapabilities()
        };
    }
}
