/*
 * Converts between the device's two-value sound directivity and the four-value DirectivityState
 * shown in the app. The result depends on whether the product is in a pair and whether it is the
 * Jalnoro_A5 type. A null product counts as neither.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.ProductControl.Directivity;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Extensions;
using OneApp.Application.Factories;

namespace OneApp.Application.Extensions;

public static class DirectivityExtensions
{
    public static DirectivityState ToDirectivityState(this ProductSoundDirectivityEnum directivity, IProduct? product)
    {
        bool isInPair = product?.ProductInfo?.IsInPair == true;
        bool isA5 = product?.ProductType == ProductTypeFactory.AllProducts.Jalnoro_A5;

        // Wide gives Direct when paired, Rear on an unpaired A5 and Direct otherwise. Narrow gives
        // Narrow, Front or Narrow in the same order. Any other value gives Narrow when paired and
        // Front when not.
        return directivity switch
        {
            ProductSoundDirectivityEnum.Wide =>
                isInPair ? DirectivityState.Direct : (isA5 ? DirectivityState.Rear : DirectivityState.Direct),

            ProductSoundDirectivityEnum.Narrow =>
                isInPair ? DirectivityState.Narrow : (isA5 ? DirectivityState.Front : DirectivityState.Narrow),

            _ => isInPair ? DirectivityState.Narrow : DirectivityState.Front
        };
    }

    public static string ToText(this ProductSoundDirectivityEnum directivity, IProduct? product)
    {
        return directivity.ToDirectivityState(product).ToText();
    }

    /// <summary>
    /// The reverse mapping needs no product. Front and Narrow map back to Narrow, Rear and Direct
    /// map back to Wide, and unknown states default to Narrow, so Wide gives Rear on an unpaired A5
    /// and Rear gives Wide again.
    /// </summary>
    public static ProductSoundDirectivityEnum ToProductSoundDirectivity(this DirectivityState directivity)
    {
        return directivity switch
        {
            DirectivityState.Front or DirectivityState.Narrow => ProductSoundDirectivityEnum.Narrow,
            DirectivityState.Rear or DirectivityState.Direct => ProductSoundDirectivityEnum.Wide,
            _ => ProductSoundDirectivityEnum.Narrow
        };
    }
}
