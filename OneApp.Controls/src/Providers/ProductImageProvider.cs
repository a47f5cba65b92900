using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.Providers;

/// <summary>
/// Reads product images from the downloaded asset packages (IAssetDataStorage). Images are named
/// after their ProductImageType; a name the package lacks falls back to the package's avatar.
/// Every miss gives null. ImageMemoryCacheProvider keeps the results.
/// </summary>
public static class ProductImageProvider
{
    /// <summary>
    /// Placement of the colour that picks a product's coloured images.
    /// </summary>
    private const string CoverColorPlacement = "cover";

    private static IAssetDataStorage Storage => ServiceHelper.GetService<IAssetDataStorage>();

    public static byte[] GetProductImageOrNull(ProductType productType, string colorCode, ProductImageType imageType)
    {
        if (productType == null)
            return null;
        var packageName = Storage.GetAssetPackageName(productType);
        return GetImageOrNull(packageName, imageType, colorCode);
    }

    public static byte[] GetProductImageOrNull(ProductInfo productInfo, ProductImageType imageType)
    {
        if (productInfo == null)
            return null;
        var packageName = Storage.GetAssetPackageName(productInfo);
        return GetImageOrNull(packageName, imageType, productInfo.GetColorId(CoverColorPlacement));
    }

    /// <summary>
    /// The selector image of a product type is the generic image named after its package.
    /// </summary>
    public static byte[] GetProductSelectorImageOrNull(ProductType productType)
    {
        if (productType == null)
            return null;
        var packageName = Storage.GetAssetPackageName(productType);
        return string.IsNullOrEmpty(packageName) ? null : Storage.GetProductSelectorImages(packageName, packageName);
    }

    public static byte[] GetExternalSpeakerImageOrNull(string externalSpeaker)
    {
        if (string.IsNullOrEmpty(externalSpeaker))
            return null;
        var packageName = Storage.GetAssetPackageName(externalSpeaker);
        return string.IsNullOrEmpty(packageName) ? null : Storage.GetProductImage(packageName, externalSpeaker);
    }

    public static bool ProductImageExist(ProductType productType, ProductImageType imageType, string colorId)
        => GetProductImageOrNull(productType, colorId, imageType) != null;

    private static byte[] GetImageOrNull(string packageName, ProductImageType imageType, string colorCode)
    {
        if (string.IsNullOrEmpty(packageName))
            return null;
        return Storage.GetProductImage(packageName, imageType.ToString(), colorCode ?? string.Empty);
    }
}
