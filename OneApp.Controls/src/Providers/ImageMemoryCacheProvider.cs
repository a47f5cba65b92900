/*
 * Keeps product, selector and external-speaker image bytes in process-wide memory so that repeated
 * requests skip ProductImageProvider. Product and speaker images share one dictionary keyed by a
 * (color code or serial, image type, product type name) tuple and go through GetOrAdd. GetOrAdd
 * calls the loader only on a miss and stores only non-null results, so a failed load is tried
 * again on the next call. Selector images use a separate dictionary keyed by display name alone.
 */
using System.Collections.Concurrent;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.Providers;

public static class ImageMemoryCacheProvider
{
    private static readonly ConcurrentDictionary<(string, ProductImageType, string), byte[]> _cache =
        new ConcurrentDictionary<(string, ProductImageType, string), byte[]>();

    private static readonly ConcurrentDictionary<string, byte[]> _selectorCache =
        new ConcurrentDictionary<string, byte[]>();

    public static byte[] GetProductImageOrNull(
        ProductType productType,
        string colorCode = null,
        ProductImageType imageType = ProductImageType.None)
    {
        var productTypeName = productType.TypeName;
        return GetOrAdd(colorCode, imageType, productTypeName,
            () => ProductImageProvider.GetProductImageOrNull(productType, colorCode, imageType));
    }

    public static byte[] GetProductImageOrNull(ProductInfo productInfo,
        ProductImageType imageType = ProductImageType.None)
    {
        var colorCode = productInfo.GetColorId("cover");
        var productTypeName = productInfo.ProductType;
        // Industrial-design images are keyed by serial, so each unit of one type gets its own
        // entry, while other image types share one entry per cover color.
        return GetOrAdd(imageType == ProductImageType.IndustrialDesign ? productInfo.Serial : colorCode, imageType,
            productTypeName, () => ProductImageProvider.GetProductImageOrNull(productInfo, imageType));
    }

    public static byte[] GetSelectorImageOrNull(ProductType productType)
    {
        return _selectorCache.GetOrAdd(productType.DisplayName,
            ProductImageProvider.GetProductSelectorImageOrNull(productType));
    }

    public static byte[] GetExternalSpeakerImage(string externalSpeaker)
    {
        if (string.IsNullOrEmpty(externalSpeaker))
        {
            return null;
        }
        // The fixed text fills the color slot, so speaker entries sit in the product cache with
        // the speaker name in the product-type slot.
        return GetOrAdd("oneapp_passive", ProductImageType.None, externalSpeaker, () =>
            ProductImageProvider.GetExternalSpeakerImageOrNull(externalSpeaker));
    }

    private static byte[] GetOrAdd(string colorCode, ProductImageType imageType, string productTypeName,
        Func<byte[]> func)
    {
        var alreadyInCache = _cache.TryGetValue((colorCode, imageType, productTypeName), out var result);
        if (result == null)
        {
            result = func.Invoke();
            if (result != null)
            {
                // If a concurrent caller stored the key first, TryAdd keeps that entry, but this
                // call still returns its own bytes.
                if (alreadyInCache)
                    _cache.TryUpdate((colorCode, imageType, productTypeName), result, null);
                else
                    _cache.TryAdd((colorCode, imageType, productTypeName), result);
            }
        }

        return result;
    }
}
