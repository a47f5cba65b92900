/*
 * Decides whether a product can receive background firmware updates, using two gates. A
 * per-product-type feature flag comes first, then the product type's SupportsBackgroundUpdate
 * capability callback, evaluated against the product's software version. One entry point works
 * from ProductInfo and the other from a live IProduct, and both share the feature flag manager
 * held in static state.
 */
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Factories;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.FeatureFlags;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Models;

namespace OneApp.Application.Extensions;

public static class CapabilityExtensions
{
    private static readonly IFeatureFlagManager _featureFlagManager;
    
    /// <summary>
    /// The manager is resolved once, the first time any member of this class is used, so the
    /// service must already be registered by then.
    /// </summary>
    static CapabilityExtensions()
    {
        _featureFlagManager = ServiceHelper.GetService<IFeatureFlagManager>();
    }

    public static bool SupportsBackgroundUpdates(this ProductInfo? productInfo)
    {
        var isFeatureSupported = IsFeatureFlagSupported(ProductTypeFactory.GetByProductInfo(productInfo));
        if (!isFeatureSupported)
        {
            return false;
        }

        // A null ProductInfo or a missing version falls back to an empty Version (0.0), which is
        // what the capability callback then receives.
        var softwareVersion = productInfo?.ProductSoftwareVersion() ?? new Version();
        
        // A null product type or missing portable-audio capabilities collapses this to null, which
        // becomes false below.
        var supportsBackgroundUpdate = ProductTypeFactory.GetByProductInfo(productInfo)?.Capabilities.PortableAudioCapabilities?.SupportsBackgroundUpdate.Invoke(softwareVersion);

        return supportsBackgroundUpdate ?? false;
    }

    public static bool SupportsBackgroundUpdates(this IProduct? product)
    {
        // Only Syrotec products can report background-update support; all others return false
        // before any flag is read.
        if (product is not ISyrotecProduct)
            return false;

        var isFeatureFlagSupported = IsFeatureFlagSupported(product.ProductType);
        if (!isFeatureFlagSupported)
        {
            return false;
        }
        
        var syrotecProduct = product as ISyrotecProduct;
        if (syrotecProduct is null)
        {
            return false;
        }

        if (syrotecProduct.GetPortableProduct() is not SyrotecPortableAudioProduct bleProduct)
        {
            return false;
        }
        
        // The version comes from the portable product's SoftwareVersion string, and a string that
        // does not parse, such as "1.x", returns false.
        var parsed = Version.TryParse(bleProduct.SoftwareVersion, out var version);

        if (!parsed || version is null)
            return false;

        var supportsBackgroundUpdate = product.ProductType?.Capabilities.PortableAudioCapabilities?.SupportsBackgroundUpdate.Invoke(version);

        return supportsBackgroundUpdate ?? false;
    }

    /// <summary>
    /// Only two product types can pass: DE16 with its flag, and DH14, which is checked with
    /// BackgroundUpdateEnabledH100. A null or any other type returns false. Both flags are
    /// evaluated without product context.
    /// </summary>
    private static bool IsFeatureFlagSupported(ProductType? productType)
    {
        if (productType is not null)
        {
            if (productType == ProductTypeFactory.AllProducts.DE16 &&
                _featureFlagManager.BackgroundUpdateEnabledDe16(EvaluationContext.WithoutProductContext))
                return true;

            if (productType == ProductTypeFactory.AllProducts.DH14 &&
                _featureFlagManager.BackgroundUpdateEnabledH100(EvaluationContext.WithoutProductContext))
                return true;
        }

        return false;
    }
}
