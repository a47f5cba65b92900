using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Styles;

namespace OneApp.Controls.ViewModels.Snackbars;

/// <summary>
/// Snackbar with a headline, description, optional product info and four buttons whose view models
/// always exist, whether or not they are shown.
/// </summary>
public class AppSnackbarViewModel : SnackbarBaseViewModel
{
    #region Variables

    /// <summary>
    /// The headline text.
    /// </summary>
    private string _headline;

    /// <summary>
    /// The snackbar's feature icon.
    /// </summary>
    private ImageType? _featureIcon = ImageType.None;
    /// <summary>
    /// Both icon kinds start at None; which one is shown is up to the view.
    /// </summary>
    private FontImageEnum? _featureFontIcon = FontImageEnum.None;

    /// <summary>
    /// The snackbar's backgroud color.
    /// </summary>
    private Color _backgroundColour = RalvinexColors.White;
    #endregion

    #region Constructors

    /// <summary>
    /// Initialize a new <see cref="AppSnackbarViewModel"/> class.
    /// </summary>
    /// <param name="headlineText">The headline text.</param>
    /// <param name="hasButtons">Has buttons</param>
    /// <param name="productInfo">Product info</param>
    public AppSnackbarViewModel(string headlineText, bool hasButtons = true, ProductInfo productInfo = null)
    {
        // The headline goes through its setter; HasButtons and ProductInfo are fixed after
        // construction.
        Headline = headlineText;
        HasButtons = hasButtons;
        ProductInfo = productInfo;

        // Child view models are created once and never replaced, so views can bind to them
        // directly.
        DescriptionTextVM = new LabelViewModel(true);
        
        PrimaryButtonViewModel = new ButtonViewModel();
        DestructiveButtonViewModel = new ButtonViewModel();
        SecondaryButtonViewModel = new ButtonViewModel();
        HeroButtonViewModel = new ButtonViewModel();
    }
    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the snackbar's feature icon.
    /// </summary>
    public ImageType? FeatureIcon
    {
        get => _featureIcon;
        set => Set(ref _featureIcon, value);
    }

    /// <summary>
    /// Gets or sets the snackbar's font icon.
    /// </summary>
    public FontImageEnum? FeatureFontIcon
    {
        get => _featureFontIcon;
        set => Set(ref _featureFontIcon, value);
    }

    /// <summary>
    /// Gets or sets the snackbar's headline text.
    /// </summary>
    public string Headline
    {
        get => _headline;
        set => Set(ref _headline, value);
    }

    /// <summary>
    /// Gets or sets the snackbar's background color.
    /// </summary>
    public Color BackgroundColour
    {
        get => _backgroundColour;
        set => Set(ref _backgroundColour, value);
    }

    /// <summary>
    /// Gets the description text view model.
    /// </summary>
    public LabelViewModel DescriptionTextVM { get; }

    /// <summary>
    /// Fixed at construction and does not raise change notifications.
    /// </summary>
    public bool HasButtons { get; }
    /// <summary>
    /// Gets the product info.
    /// </summary>
    public ProductInfo ProductInfo { get; }

    /// <summary>
    /// View model for the Primary button (first button in AppSnackbar).
    /// </summary>
    public ButtonViewModel PrimaryButtonViewModel { get; }
    
    /// <summary>
    /// View model for the Destructive button (second button in AppSnackbar).
    /// </summary>
    public ButtonViewModel DestructiveButtonViewModel { get; }
    
    /// <summary>
    /// View model for the Secondary button (third button in AppSnackbar).
    /// </summary>
    public ButtonViewModel SecondaryButtonViewModel { get; }
    
    /// <summary>
    /// View model for the Hero button (fourth button in AppSnackbar).
    /// </summary>
    public ButtonViewModel HeroButtonViewModel { get; }
    #endregion
}
