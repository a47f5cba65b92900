using OneApp.Dratedex.Factories;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Source;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;

namespace OneApp.Dratedex.Providers;

public static class DratedexCapabilityProvider
{
    /// <param name="activeSource">The active <see cref="Source"/>.</param>
    /// <param name="productType">The associated <see cref="ProductType"/>; in case the <see cref="Source.Product"/> should not be present.</param>
    public static SourceCapabilitiesBase CreateSourceCapabilities(Core.Models.Product.Source.Source activeSource, ProductType productType)
    {
        // Default capabilities when there is no source, neither a productType nor a source product,
        // or the source type is None.
        if (activeSource == null || productType == null && activeSource.Product == null || activeSource.SourceType == SourceType.None)
        {
            // The fallback is always set up as SourceType.None, whatever type the source reports.
            var defaultCapabilities = new DefaultCapabilities(handleAdd: false);
            defaultCapabilities.SetupCapabilities(activeSource, SourceType.None);
            return defaultCapabilities;
        }

        // The class is chosen from the productType argument, or from the source's product when no
        // productType is given.
        var capabilities = CreateCapabilities(productType ?? DratedexProductTypeFactory.GetByProductInfo(activeSource.Product));
        capabilities.SetupCapabilities(activeSource, activeSource.SourceType);

        return capabilities;
    }

    public static SourceCapabilitiesBase CreateCapabilities(ProductType productType)
    {
        // Specific product types are checked before software generations, so these three win even
        // when their ProductSoftware would match a branch below.
        if (productType == DratedexProductTypeFactory.All.JalnoRoMoment)
        {
            return new MomentSourceCapabilities();
        }

        if (productType == DratedexProductTypeFactory.All.DranoLorConverter)
        {
            return new BlcSourceCapabilities();
        }

        if (productType == DratedexProductTypeFactory.All.JalnoRoEssence)
        {
            return new EssenceMk1SourceCapabilities();
        }

        if (productType.ProductSoftware == ProductSoftware.VideoEngine1)
        {
            return new Ve1SourceCapabilities();
        }

        if (productType.ProductSoftware == ProductSoftware.V200)
        {
            return new Ve200SourceCapabilities();
        }

        if (productType.ProductSoftware == ProductSoftware.VideoEngine3)
        {
            return new Ve3SourceCapabilities();
        }

        // Any product type not matched above gets StandardCapabilities.
        return new StandardCapabilities();
    }
}
