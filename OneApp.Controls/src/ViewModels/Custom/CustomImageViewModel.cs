/*
 * Carries what a custom image needs: a general image type and optional product info and product
 * image type, each set through Set, plus a plain FadeWhenChangingProductImageType flag that raises
 * no notification.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.Custom;

public class CustomImageViewModel : ControlBaseViewModel
{
    private ImageType _imageType;
    private ProductInfo? _productInfo;
    private ProductImageType? _productImageType;

    public ImageType ImageType
    {
        get => _imageType;
        set => Set(ref _imageType, value);
    }

    public ProductInfo? ProductInfo
    {
        get => _productInfo;
        set => Set(ref _productInfo, value);
    }

    public ProductImageType? ProductImageType
    {
        get => _productImageType;
        set => Set(ref _productImageType, value);
    }

    public bool FadeWhenChangingProductImageType { get; set; }
}
