/*
 * Action cell that shows a product's picture and name, and keeps Title, ImageType and AssetName in
 * step with its ProductInfo.
 */
using System.Windows.Input;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class ProductHeroActionCellBaseViewModel : ActionCellBaseViewModel
{
    private ProductInfo _productInfo;

    private ProductImageType _imageType;

    /// <summary>
    /// Has no backing field, so the ProductInfo setter announces it explicitly. A null at any link
    /// in the chain yields null.
    /// </summary>
    public string AssetName => _productInfo?.DeviceCloudConfiguration?.ProductImages?.PrimaryAsset;

    public ProductImageType ImageType
    {
        get
        {
            return _imageType;
        }
        set
        {
            Set(ref _imageType, value, "ImageType");
        }
    }

    public ProductInfo ProductInfo
    {
        get
        {
            return _productInfo;
        }
        set
        {
            if (Set(ref _productInfo, value, "ProductInfo"))
            {
                Title = _productInfo?.FriendlyName ?? string.Empty;
                // Must come after the field assignment, because SetImageType reads _productInfo.
                SetImageType();
                RaisePropertyChanged("AssetName");
            }
        }
    }

    public ICommand TapCommand { get; set; }

    /// <summary>
    /// productInfo must be non-null here, because its FriendlyName is read directly for the base
    /// title.
    /// </summary>
    public ProductHeroActionCellBaseViewModel(ProductInfo productInfo)
        : base(productInfo.FriendlyName)
    {
        _productInfo = productInfo;
        SetImageType();
    }

    /// <summary>
    /// The shape image wins when UseShapeImage is true. Otherwise a paired product gets
    /// PairProductImage, and everything else, including a null ProductInfo, gets ProductImage.
    /// </summary>
    public void SetImageType()
    {
        if (_productInfo?.DeviceCloudConfiguration?.ProductImages?.UseShapeImage == true)
        {
            ImageType = OneApp.Core.Models.Images.ProductImageType.ShapeImage;
        }
        else
        {
            ImageType = (_productInfo?.IsInPair == true) ? OneApp.Core.Models.Images.ProductImageType.PairProductImage : OneApp.Core.Models.Images.ProductImageType.ProductImage;
        }
    }
}
