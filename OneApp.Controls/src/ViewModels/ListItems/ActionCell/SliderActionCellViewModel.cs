/*
 * Slider cell that adds a subtitle, a product or external image and an identification object to
 * the base slider. Each constructor sets the base ValueChangedCommand to OnValueChanged.
 * OnValueChanged passes the whole cell, not the raw number, to SliderValueChangedCommand, so the
 * handler can read ProductInfo or IdentificationObject.
 */
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Utilities.Extensions;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Used to display a view with a slider
/// </summary>
public class SliderActionCellViewModel : BaseSliderViewModel
{
    private ProductInfo _productInfo;

    private ProductImageType _productImageType;

    private string _subTitle = string.Empty;

    /// <summary>
    /// Starts as an empty string, and the ProductInfo constructor leaves it that way.
    /// </summary>
    private string _externalImage = string.Empty;

    public string SubTitle
    {
        get
        {
            return _subTitle;
        }
        set
        {
            Set(ref _subTitle, value, "SubTitle");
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

    public string ExternalImage
    {
        get
        {
            return _externalImage;
        }
        set
        {
            Set(ref _externalImage, value, "ExternalImage");
        }
    }

    public ProductImageType ProductImageType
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

    public Command<SliderActionCellViewModel> SliderValueChangedCommand { get; set; }

    public Command<SliderActionCellViewModel> StartSlidingCommand { get; set; }

    public Command<SliderActionCellViewModel> StopSlidingCommand { get; set; }

    /// <summary>
    /// Additional identification object to use with SliderValueChangedCommand
    /// </summary>
    public object IdentificationObject { get; set; }

    /// <summary>
    /// For an externally supplied image; ProductInfo stays null.
    /// </summary>
    public SliderActionCellViewModel(string title, string subTitle, string externalImage)
        : base(title, 0, 6, 0)
    {
        _subTitle = subTitle;
        _externalImage = externalImage;
        base.ValueChangedCommand = new Command<int>(OnValueChanged);
    }

    /// <summary>
    /// For a product picture; ExternalImage stays empty and ProductImageType keeps its default.
    /// </summary>
    public SliderActionCellViewModel(string title, string subTitle, ProductInfo productInfo)
        : base(title, 0, 6, 0)
    {
        _subTitle = subTitle;
        _productInfo = productInfo;
        base.ValueChangedCommand = new Command<int>(OnValueChanged);
    }

    private void OnValueChanged(int value)
    {
        Command<SliderActionCellViewModel> sliderValueChangedCommand = SliderValueChangedCommand;
        if (sliderValueChangedCommand != null)
        {
            // Does nothing when no SliderValueChangedCommand is assigned. The int argument itself
            // is never passed on.
            sliderValueChangedCommand.TryExecute(this);
        }
    }
}
