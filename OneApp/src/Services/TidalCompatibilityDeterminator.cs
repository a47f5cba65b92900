using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Feature;
using OneApp.Mozart.Features;

namespace OneApp.Services;

public static class TidalCompatibilityDeterminator {
    /// <summary>
    /// EZ4 is decided by its DranoLor capabilities. Other products that support Mozart use the
    /// Mozart feature table, and the rest use the general one.
    /// </summary>
    public static bool IsProductTidalCompatible(this IProduct product) {
        if (product.ProductType?.Equals(ProductTypeFactory.AllProducts.EZ4) == true) {
            return product.ProductType.Capabilities.DranoLorCapabilities.SupportsTidal(product.ProductInfo);
        }

        if (product.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true) {
            return MozartProductFeatures.ProductHasTidalSupport.IsEnabled(product.ProductInfo, product.ProductType);
        } 

        return ProductFeatures.ProductHasTidalSupport.IsEnabled(product.ProductInfo, product.ProductType);
    }
}
