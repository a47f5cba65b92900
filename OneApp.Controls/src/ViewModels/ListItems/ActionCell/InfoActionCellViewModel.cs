/*
 * Holds the display state of a list cell with a title, an optional subtitle and info value, and
 * optional images on both sides. Each side's image can be an image, a font glyph or a product
 * picture. Every settable property stores its value through Set. Setters whose value feeds a
 * derived flag also raise GotLeftImage, GotRightImage or GotSubTitle, so bound views read that
 * flag again. GotLeftImage falls back to GotProductImage, which is true when any product-related
 * source is present, and IsMultiline and TitleLines share one field, _titleLines.
 */
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class InfoActionCellViewModel : ActionCellBaseViewModel
{
    private string _subTitle;

    private string _imageUrl;

    private ImageType? _rightImage;

    private ImageType? _leftImage;

    private ProductInfo _productInfo;

    private ProductImageType? _productImageType;

    private string _imageSource;

    private string _infoValue;

    private bool _isNotificationDotVisible;

    private string _productTypeAsString;

    private string _externalSpeakerAsString;

    private ProductType _productType;

    private bool _isSelectorImage;

    private FontImageEnum? _rightFontImage;

    private FontImageEnum? _leftFontImage;

    /// <summary>
    /// Glyph colour for the right font image. The constructor always gives it a value.
    /// </summary>
    private Color _rightFontImageColor;

    /// <summary>
    /// Number of title lines, 1 by default. IsMultiline treats 0 as multiline.
    /// </summary>
    private int _titleLines = 1;

    public InfoActionCellViewModel(string title, string subTitle = null, ImageType? rightImage = null, ImageType? leftImage = null, string infoValue = null, bool isNotificationDotVisible = false, FontImageEnum? rightFontImage = null, FontImageEnum? leftFontImage = null, Color rightFontImageColor = null)
        : base(title)
    {
        _subTitle = subTitle;
        _rightImage = rightImage;
        _leftImage = leftImage;
        _infoValue = infoValue;
        _isNotificationDotVisible = isNotificationDotVisible;
        _rightFontImage = rightFontImage;
        _leftFontImage = leftFontImage;
        // A null colour argument falls back to RalvinexBlack, so RightFontImageColor is non-null
        // after construction.
        _rightFontImageColor = rightFontImageColor ?? RalvinexColors.RalvinexBlack;
    }

    public string SubTitle
    {
        get
        {
            return _subTitle;
        }
        set
        {
            Set(ref _subTitle, value, "SubTitle");
            // Raised even when SubTitle did not change, because GotSubTitle is computed from it.
            RaisePropertyChanged("GotSubTitle");
        }
    }

    public string ImageUrl
    {
        get
        {
            return _imageUrl;
        }
        set
        {
            Set(ref _imageUrl, value, "ImageUrl");
        }
    }

    public ImageType? RightImage
    {
        get
        {
            return _rightImage;
        }
        set
        {
            Set(ref _rightImage, value, "RightImage");
            // Raised every time, unlike the left-side setters, which raise GotLeftImage only when
            // Set reports a change.
            RaisePropertyChanged("GotRightImage");
        }
    }

    public ImageType? LeftImage
    {
        get
        {
            return _leftImage;
        }
        set
        {
            // Set returns true only when the value changed, so GotLeftImage is announced again
            // only then.
            if (Set(ref _leftImage, value, "LeftImage"))
            {
                RaisePropertyChanged("GotLeftImage");
            }
        }
    }

    public ProductImageType? ProductImageType
    {
        get
        {
            return _productImageType;
        }
        set
        {
            Set(ref _productImageType, value, "ProductImageType");
        }
    }

    public FontImageEnum? LeftFontImage
    {
        get
        {
            return _leftFontImage;
        }
        set
        {
            if (Set(ref _leftFontImage, value, "LeftFontImage"))
            {
                // A left glyph counts as a left image in GotLeftImage, so the same flag is
                // refreshed here.
                RaisePropertyChanged("GotLeftImage");
            }
        }
    }

    public FontImageEnum? RightFontImage
    {
        get
        {
            return _rightFontImage;
        }
        set
        {
            Set(ref _rightFontImage, value, "RightFontImage");
            RaisePropertyChanged("GotRightImage");
        }
    }

    public Color RightFontImageColor
    {
        get
        {
            return _rightFontImageColor;
        }
        set
        {
            Set(ref _rightFontImageColor, value, "RightFontImageColor");
        }
    }

    public string ImageSource
    {
        get
        {
            return _imageSource;
        }
        set
        {
            Set(ref _imageSource, value, "ImageSource");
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
            Set(ref _productInfo, value, "ProductInfo");
        }
    }

    public ProductType ProductType
    {
        get
        {
            return _productType;
        }
        set
        {
            Set(ref _productType, value, "ProductType");
        }
    }

    public bool IsSelectorImage
    {
        get
        {
            return _isSelectorImage;
        }
        set
        {
            Set(ref _isSelectorImage, value, "IsSelectorImage");
        }
    }

    public string InfoValue
    {
        get
        {
            return _infoValue;
        }
        set
        {
            Set(ref _infoValue, value, "InfoValue");
        }
    }

    public bool IsNotificationDotVisible
    {
        get
        {
            return _isNotificationDotVisible;
        }
        set
        {
            Set(ref _isNotificationDotVisible, value, "IsNotificationDotVisible");
        }
    }

    /// <summary>
    /// Maps onto _titleLines: true stores 0 and false stores 1. Reading gives true only for 0, so a
    /// TitleLines of 3 reads as false. The setter writes the field without Set, so it raises no
    /// change notification.
    /// </summary>
    public bool IsMultiline
    {
        get
        {
            return _titleLines == 0;
        }
        set
        {
            _titleLines = (!value) ? 1 : 0;
        }
    }

    public int TitleLines
    {
        get
        {
            return _titleLines;
        }
        set
        {
            Set(ref _titleLines, value, "TitleLines");
        }
    }

    public string ProductTypeAsString
    {
        get
        {
            return _productTypeAsString;
        }
        set
        {
            if (Set(ref _productTypeAsString, value, "ProductTypeAsString"))
            {
                // The product type string is one of the inputs to GotProductImage, and through it
                // to GotLeftImage.
                RaisePropertyChanged("GotLeftImage");
            }
        }
    }

    public string ExternalSpeakerAsString
    {
        get
        {
            return _externalSpeakerAsString;
        }
        set
        {
            if (Set(ref _externalSpeakerAsString, value, "ExternalSpeakerAsString"))
            {
                // A non-null speaker string alone makes GotProductImage true, so GotLeftImage is
                // announced again.
                RaisePropertyChanged("GotLeftImage");
            }
        }
    }

    /// <summary>
    /// True when a left image or a left glyph is set. Only when both are null does the result
    /// depend on GotProductImage. Example: LeftImage null, LeftFontImage null and ProductInfo set
    /// gives true.
    /// </summary>
    public bool GotLeftImage
    {
        get
        {
            ImageType? leftImage = _leftImage;
            if (!leftImage.HasValue)
            {
                FontImageEnum? leftFontImage = _leftFontImage;
                if (!leftFontImage.HasValue)
                {
                    return GotProductImage;
                }
            }
            return true;
        }
    }

    public bool GotProductImage
    {
        get
        {
            // A non-null ProductType counts only when IsSelectorImage is also true. Otherwise it
            // is ignored here.
            if (_productType != null && IsSelectorImage)
            {
                return true;
            }
            // Any of the product type string, ProductInfo or ProductImageType makes this true.
            // When all three are absent, only a non-null speaker string does.
            if (_productTypeAsString == null && _productInfo == null && !_productImageType.HasValue)
            {
                return _externalSpeakerAsString != null;
            }
            return true;
        }
    }

    /// <summary>
    /// True when there is a right image or a right glyph.
    /// </summary>
    public bool GotRightImage => _rightImage.HasValue || _rightFontImage.HasValue;

    /// <summary>
    /// Only null counts as missing, so an empty subtitle still reports true.
    /// </summary>
    public bool GotSubTitle => SubTitle != null;
}
