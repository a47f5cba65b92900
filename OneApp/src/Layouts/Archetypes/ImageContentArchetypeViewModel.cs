using OneApp.Core.Models.Common;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;

namespace OneApp.Layouts.Archetypes;

/// <summary>
/// Generic OneApp content archetype viewmodel for an image above the content.
/// </summary>
public abstract class ImageContentArchetypeViewModel : ContentArchetypeBaseModel
{
    private string _productAssetColorId;
    private string _imageUrl;
    private string _assetName;
    private string _externalSpeakerAssetName;
    private ProductInfo _productInfo;
    private ImageType? _imageType;
    private ProductType _productType;
    private ProductImageType _productImageType;
    private ImageAspect _aspect;

    /// <summary>
    /// Url for the header image
    /// </summary>
    public string ImageUrl
    {
        get => _imageUrl;
        // Set receives the property name explicitly, so renaming a property without renaming the
        // binding path in the page breaks the binding silently.
        set => Set(ref _imageUrl, value, nameof(ImageUrl));
    }

    /// <summary>
    /// Image date as ByteArray
    /// To set the image to a specific ImageView use this: CustomImage.ImageDataProperty
    /// </summary>
    public byte[] ImageData
    {
        get => _imageData;
        // The array is stored by reference, so changing its contents in place raises no change
        // notification; assign a new array to refresh the image.
        set => Set(ref _imageData, value, nameof(ImageData));
    }

    /// <summary>
    /// Name asset path for the header image
    /// </summary>
    public string AssetName
    {
        get => _assetName;
        set => Set(ref _assetName, value, nameof(AssetName));
    }

    /// <summary>
    /// Name asset path for the header image
    /// </summary>
    public string ExternalSpeakerAssetName
    {
        get => _externalSpeakerAssetName;
        set => Set(ref _externalSpeakerAssetName, value, nameof(ExternalSpeakerAssetName));
    }

    /// <summary>
    /// Image info if Image type is hardware image.
    /// </summary>
    public ProductInfo ProductInfo
    {
        get => _productInfo;
        // Product-related values and the aspect have protected setters, so only derived ViewModels
        // can choose them.
        protected set => Set(ref _productInfo, value, nameof(ProductInfo));
    }

    /// <summary>
    /// Specification of image coming from the file path.
    /// </summary>
    public ImageType? ImageType
    {
        get => _imageType;
        // Nullable so that a page can leave the local image type unset.
        protected set => Set(ref _imageType, value, nameof(ImageType));
    }

    /// <summary>
    /// Product type for Products only
    /// </summary>
    public ProductType ProductType
    {
        get => _productType;
        protected set => Set(ref _productType, value, nameof(ProductType));
    }

    /// <summary>
    /// Product image type of image
    /// </summary>
    public ProductImageType ProductImageType
    {
        get => _productImageType;
        protected set => Set(ref _productImageType, value, nameof(ProductImageType));
    }

    /// <summary>
    /// Product asset color of image
    /// </summary>
    public string ProductAssetColorId
    {
        get => _productAssetColorId;
        protected set => Set(ref _productAssetColorId, value, nameof(ProductAssetColorId));
    }

    /// <summary>
    /// Bound to CustomImage.AspectProperty through AspectConverter in ImageContentArchetype.
    /// </summary>
    public ImageAspect ImageAspect
    {
        get => _aspect;
        protected set => Set(ref _aspect, value, nameof(ImageAspect));
    }

    /// <summary>
    /// Starts as an empty array rather than null, so ImageData is never null unless null is
    /// assigned later.
    /// </summary>
    private byte[] _imageData = [];
}
