/*
 * Holds the display state of a toggleable list cell: the boolean Value and the validity flag come
 * from InteractiveActionCellViewModel. This type adds a title, a subtitle, an info value and left
 * and right image sources. Those sources can be images, font glyphs, an image URL or a product
 * picture. Properties store their values through Set, and some setters also raise derived flags
 * such as GotLeftImage or GotSubTitle for bound views. GotLeftImage falls back from an explicit
 * left image to a non-empty ImageUrl, and then to GotProductImage.
 */
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.FontImage;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

public class InfoInteractiveActionCellViewModel : InteractiveActionCellViewModel
{
    private string _title;
    private string _subTitle;

    private string _imageUrl;

    private ImageType? _leftImage;

    private ImageType? _rightImage;

    private ProductInfo _productInfo;

    private ProductImageType? _productImageType;

    private string _infoValue;

    private string _productTypeAsString;

    private string _externalSpeakerAsString;

    private bool _isNotificationDotVisible;

    private ProductType _productType;

    private bool _isSelectorImage;

    private FontImageEnum? _rightFontImage;

    private FontImageEnum? _leftFontImage;

    /// <summary>
    /// Number of title lines, 1 by default. IsMultiline treats 0 as multiline.
    /// </summary>
    private int _titleLines = 1;

    /// <summary>
    /// Only the title, subtitle, left image and notification dot can be given here. Every other
    /// field starts as null, false or its default and is set through its property.
    /// </summary>
    public InfoInteractiveActionCellViewModel(string title, string subTitle = null, ImageType? leftImage = null, bool isNotificationDotVisible = false)
        : base(title)
    {
        _title = title;
        _subTitle = subTitle;
        _leftImage = leftImage;
        _isNotificationDotVisible = isNotificationDotVisible;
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
            // Raised even when the subtitle is unchanged, because GotSubTitle depends on it.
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
            // Announces GotRightImage only when Set reports that the value actually changed.
            if (Set(ref _rightImage, value, "RightImage"))
            {
                RaisePropertyChanged("GotRightImage");
            }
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
            Set(ref _leftImage, value, "LeftImage");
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

    public bool IsMultiline
    {
        get
        {
            return _titleLines == 0;
        }
        set
        {
            // true stores 0 and false stores 1. This bypasses Set, so the assignment raises no
            // change notification. A TitleLines value such as 2 reads back as not multiline.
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
            Set(ref _productTypeAsString, value, "ProductTypeAsString");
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
                // A non-null speaker string makes GotProductImage true, and so GotLeftImage true
                // as well.
                RaisePropertyChanged("GotLeftImage");
            }
        }
    }

    /// <summary>
    /// Checks in order: an explicit LeftImage, then a non-empty ImageUrl (an empty string counts as
    /// missing), then GotProductImage. Example: LeftImage null, ImageUrl "" and ProductInfo set
    /// gives true through the product check.
    /// </summary>
    public bool GotLeftImage
    {
        get
        {
            ImageType? leftImage = _leftImage;
            if (!leftImage.HasValue)
            {
                return !string.IsNullOrEmpty(ImageUrl) || GotProductImage;
            }
            return true;
        }
    }

    public bool GotProductImage
    {
        get
        {
            // Unlike the non-interactive info cell, ProductType and IsSelectorImage play no part
            // here. Any of the three product sources, or a non-null speaker string, gives true.
            if (_productTypeAsString == null && _productInfo == null && !_productImageType.HasValue)
            {
                return _externalSpeakerAsString != null;
            }
            return true;
        }
    }

    /// <summary>
    /// Only null counts as missing, so an empty subtitle still reports true.
    /// </summary>
    public bool GotSubTitle => SubTitle != null;
}
