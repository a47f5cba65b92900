/*
 * Editable text cell: holds the typed value, placeholder, postfix and an optional initial text,
 * plus a product picture or external image and the keyboard to show. Its four commands are
 * settable hooks typed on the cell and are not invoked here.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;

namespace OneApp.Controls.ViewModels.ListItems.ActionCell;

/// <summary>
/// Viewmodel for for a cell with input in edit-mode.
/// </summary>
public class EntryActionCellViewModel : ActionCellBaseViewModel
{
    private string _value;
    private string _valuePlaceholder;
    private string _postFixText;
    private string _initValueText;
    private bool _shouldShowInitText;
    private ProductInfo _productInfo;
    private ProductImageType _productImageType;
    private string _subTitle = string.Empty;
    private string _externalImage = string.Empty;
    private Microsoft.Maui.Keyboard _keyboard = Keyboard.Default;

    /// <summary>
    /// Used when the cell shows an external image; the product info stays null.
    /// </summary>
    public EntryActionCellViewModel(string title, string subTitle, string externalImage) : base(title)
    {
        _subTitle = subTitle;
        _externalImage = externalImage;
    }

    /// <summary>
    /// Used when the cell shows a product; the external image keeps its empty-string default.
    /// </summary>
    public EntryActionCellViewModel(string title, string subTitle, ProductInfo productInfo) : base(title)
    {
        _subTitle = subTitle;
        _productInfo = productInfo;
    }

    public string SubTitle
    {
        get => _subTitle;
        set => Set(ref _subTitle, value);
    }
    
    public string Value
    {
        get => _value;
        set => Set(ref _value, value);
    }

    public string ValuePlaceholder
    {
        get => _valuePlaceholder;
        set => Set(ref _valuePlaceholder, value);
    }
    
    public string PostFixText
    {
        get => _postFixText;
        set => Set(ref _postFixText, value);
    }

    public string InitValueText
    {
        get => _initValueText;
        set => Set(ref _initValueText, value);
    }

    /// <summary>
    /// Whether the initial text shows is set separately through this flag; nothing in this class
    /// ties it to Value.
    /// </summary>
    public bool ShouldShowInitText
    {
        get => _shouldShowInitText;
        set => Set(ref _shouldShowInitText, value);
    }

	public ProductInfo ProductInfo
    {
        get => _productInfo;
        set => Set(ref _productInfo, value);
    }

    public string ExternalImage
    {
        get => _externalImage;
        set => Set(ref _externalImage, value);
    }

    public ProductImageType ProductImageType
    {
        get => _productImageType;
        set => Set(ref _productImageType, value);
    }

    public Keyboard Keyboard
    {
        get => _keyboard;
        set => Set(ref _keyboard, value);
    }

    /// <summary>
    /// The command hooks take the cell itself as their parameter, so a shared handler can tell
    /// which cell raised them.
    /// </summary>
    public Command<EntryActionCellViewModel> ValueChangedCommand { get; set; }
    
    public Command<EntryActionCellViewModel> FocusCommand { get; set; }

    public Command<EntryActionCellViewModel> UnfocusCommand { get; set; }

    public Command<EntryActionCellViewModel> TapCommand { get; set; }

    /// <summary>
    /// Opaque object the owner sets to identify the cell; this class never reads it.
    /// </summary>
    public object IdentificationObject { get; set; }
}
