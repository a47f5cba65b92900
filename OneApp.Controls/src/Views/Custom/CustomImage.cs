using OneApp.Controls.Helpers;
using OneApp.Controls.Providers;
using OneApp.Controls.ViewModels.Custom;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.Controls.Views.Custom;

/// <summary>
/// Image that shows one of the app's kinds of picture: a bundled icon (LocalImage), an icon-font
/// glyph (FontImage), raw image bytes (ImageData), or a product picture from the asset packages
/// (ProductInfo, ProductType, AssetName or ExternalSpeakerAsString, with ProductImage,
/// ProductAssetColorId and IsSelectorImage choosing which one). The kind set last is shown.
/// </summary>
public class CustomImage : Image
{
    private const string TAG = nameof(CustomImage);
    private const string FontFamilyName = "RalvinexIcons";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(TAG);

    public static readonly BindableProperty LocalImageProperty =
        BindableProperty.Create(nameof(LocalImage), typeof(ImageType), typeof(CustomImage), default(ImageType), propertyChanged: OnLocalImageChanged);

    public static readonly BindableProperty FontImageProperty =
        BindableProperty.Create(nameof(FontImage), typeof(FontImageEnum), typeof(CustomImage), FontImageEnum.None, propertyChanged: OnFontImageChanged);

    public static readonly BindableProperty FontImageColorProperty =
        BindableProperty.Create(nameof(FontImageColor), typeof(Color), typeof(CustomImage), null, propertyChanged: OnFontImageChanged);

    public static readonly BindableProperty FontImageSizeProperty =
        BindableProperty.Create(nameof(FontImageSize), typeof(double), typeof(CustomImage), 24d, propertyChanged: OnFontImageChanged);

    public static readonly BindableProperty TintColorProperty =
        BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(CustomImage), null, propertyChanged: OnFontImageChanged);

    public static readonly BindableProperty ImageDataProperty =
        BindableProperty.Create(nameof(ImageData), typeof(byte[]), typeof(CustomImage), null, propertyChanged: OnImageDataChanged);

    public static readonly BindableProperty ProductInfoProperty =
        BindableProperty.Create(nameof(ProductInfo), typeof(ProductInfo), typeof(CustomImage), null, propertyChanged: OnProductImageSourceChanged);

    public static readonly BindableProperty ProductTypeProperty =
        BindableProperty.Create(nameof(ProductType), typeof(ProductType), typeof(CustomImage), null, propertyChanged: OnProductImageSourceChanged);

    public static readonly BindableProperty ProductImageProperty =
        BindableProperty.Create(nameof(ProductImage), typeof(ProductImageType?), typeof(CustomImage), null, propertyChanged: OnProductImageSourceChanged);

    public static readonly BindableProperty ProductAssetColorIdProperty =
        BindableProperty.Create(nameof(ProductAssetColorId), typeof(string), typeof(CustomImage), null, propertyChanged: OnProductImageSourceChanged);

    public static readonly BindableProperty AssetNameProperty =
        BindableProperty.Create(nameof(AssetName), typeof(string), typeof(CustomImage), null, propertyChanged: OnProductImageSourceChanged);

    public static readonly BindableProperty ExternalSpeakerAsStringProperty =
        BindableProperty.Create(nameof(ExternalSpeakerAsString), typeof(string), typeof(CustomImage), null, propertyChanged: OnProductImageSourceChanged);

    public static readonly BindableProperty IsSelectorImageProperty =
        BindableProperty.Create(nameof(IsSelectorImage), typeof(bool), typeof(CustomImage), false, propertyChanged: OnProductImageSourceChanged);

    public ImageType LocalImage
    {
        get => (ImageType)GetValue(LocalImageProperty);
        set => SetValue(LocalImageProperty, value);
    }

    public FontImageEnum FontImage
    {
        get => (FontImageEnum)GetValue(FontImageProperty);
        set => SetValue(FontImageProperty, value);
    }

    public Color FontImageColor
    {
        get => (Color)GetValue(FontImageColorProperty);
        set => SetValue(FontImageColorProperty, value);
    }

    public double FontImageSize
    {
        get => (double)GetValue(FontImageSizeProperty);
        set => SetValue(FontImageSizeProperty, value);
    }

    /// <summary>
    /// Colour of a glyph when FontImageColor is not set.
    /// </summary>
    public Color TintColor
    {
        get => (Color)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }

    public byte[] ImageData
    {
        get => (byte[])GetValue(ImageDataProperty);
        set => SetValue(ImageDataProperty, value);
    }

    public ProductInfo ProductInfo
    {
        get => (ProductInfo)GetValue(ProductInfoProperty);
        set => SetValue(ProductInfoProperty, value);
    }

    public ProductType ProductType
    {
        get => (ProductType)GetValue(ProductTypeProperty);
        set => SetValue(ProductTypeProperty, value);
    }

    public ProductImageType? ProductImage
    {
        get => (ProductImageType?)GetValue(ProductImageProperty);
        set => SetValue(ProductImageProperty, value);
    }

    public string ProductAssetColorId
    {
        get => (string)GetValue(ProductAssetColorIdProperty);
        set => SetValue(ProductAssetColorIdProperty, value);
    }

    /// <summary>
    /// Name of a product type whose picture is shown.
    /// </summary>
    public string AssetName
    {
        get => (string)GetValue(AssetNameProperty);
        set => SetValue(AssetNameProperty, value);
    }

    public string ExternalSpeakerAsString
    {
        get => (string)GetValue(ExternalSpeakerAsStringProperty);
        set => SetValue(ExternalSpeakerAsStringProperty, value);
    }

    /// <summary>
    /// When true (the default), a new product picture fades in once the image is on screen.
    /// </summary>
    public bool ShouldAnimateOnChange { get; set; } = true;

    public bool IsSelectorImage
    {
        get => (bool)GetValue(IsSelectorImageProperty);
        set => SetValue(IsSelectorImageProperty, value);
    }

    /// <summary>
    /// Shows the view model's image: its image type, or its product picture when it has a product.
    /// </summary>
    public void AttachViewModel(CustomImageViewModel viewModel)
    {
        BindingContext = viewModel;
        ShouldAnimateOnChange = viewModel.FadeWhenChangingProductImageType;
        this.SetupControlBaseBindings();
        this.SetBinding(LocalImageProperty, nameof(CustomImageViewModel.ImageType));
        this.SetBinding(ProductImageProperty, nameof(CustomImageViewModel.ProductImageType));
        this.SetBinding(ProductInfoProperty, nameof(CustomImageViewModel.ProductInfo));
    }

    /// <summary>
    /// Loads the product picture again, e.g. after the asset packages changed.
    /// </summary>
    public void ForceUpdateImageView() => UpdateProductImage();

    private static void OnLocalImageChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var image = (CustomImage)bindable;
        image.Source = ImageTypeExtension.GetImageSource((ImageType)newValue);
    }

    private static void OnFontImageChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var image = (CustomImage)bindable;
        if (image.FontImage == FontImageEnum.None)
        {
            if (image.Source is FontImageSource)
                image.Source = null;
            return;
        }

        image.Source = new FontImageSource
        {
            Glyph = image.FontImage.GetImageString(),
            FontFamily = FontFamilyName,
            FontAutoScalingEnabled = false,
            Size = image.FontImageSize,
            Color = image.FontImageColor ?? image.TintColor,
        };
    }

    private static void OnImageDataChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var image = (CustomImage)bindable;
        image.Source = ToImageSource((byte[])newValue);
    }

    private static void OnProductImageSourceChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((CustomImage)bindable).UpdateProductImage();
    }

    /// <summary>
    /// A product picture comes from, in this order: the product itself, its type, the type named
    /// by AssetName, or the external speaker's name.
    /// </summary>
    private void UpdateProductImage()
    {
        var imageType = ProductImage ?? default;
        byte[] bytes = null;
        try
        {
            if (ProductInfo != null)
            {
                bytes = ImageMemoryCacheProvider.GetProductImageOrNull(ProductInfo, imageType);
            }
            else if (ProductType != null)
            {
                bytes = IsSelectorImage
                    ? ImageMemoryCacheProvider.GetSelectorImageOrNull(ProductType)
                    : ImageMemoryCacheProvider.GetProductImageOrNull(ProductType, ProductAssetColorId, imageType);
            }
            else if (!string.IsNullOrEmpty(AssetName))
            {
                var productType = new ProductType(AssetName);
                bytes = IsSelectorImage
                    ? ImageMemoryCacheProvider.GetSelectorImageOrNull(productType)
                    : ImageMemoryCacheProvider.GetProductImageOrNull(productType, ProductAssetColorId, imageType);
            }
            else if (!string.IsNullOrEmpty(ExternalSpeakerAsString))
            {
                bytes = ImageMemoryCacheProvider.GetExternalSpeakerImage(ExternalSpeakerAsString);
            }
            else
            {
                return;
            }
        }
        catch (Exception e)
        {
            _logger.Warn(e, "Failed to load product image");
        }

        Source = ToImageSource(bytes);
        if (ShouldAnimateOnChange && Handler != null)
        {
            Opacity = 0;
            _ = this.FadeTo(1, 250);
        }
    }

    private static ImageSource ToImageSource(byte[] bytes)
        => bytes == null || bytes.Length == 0 ? null : ImageSource.FromStream(() => new MemoryStream(bytes));
}
