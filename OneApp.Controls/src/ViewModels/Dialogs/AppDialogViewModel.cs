/*
 * Holds the content of a standard app dialog: headline, description label, feature icons,
 * background colour and four button view models. Headline, icons and colour notify through Set;
 * HasButtons and ProductInfo are fixed at construction. Dismissal needs no clean-up here.
 */
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Styles;

namespace OneApp.Controls.ViewModels.Dialogs;

public class AppDialogViewModel : DialogBaseViewModel
{
    private string? _headline;
    /// <summary>
    /// Both icons start as a confirmation tick and can be replaced or set to null by the caller.
    /// </summary>
    private ImageType? _featureIcon = ImageType.ConfirmationTick;
    private FontImageEnum? _featureFontIcon = FontImageEnum.ConfirmationTickBlack;
    private Color _backgroundColour = RalvinexColors.White;

    /// <summary>
    /// headlineText and productInfo may be null; the description label and every button are new,
    /// empty objects, so they are never null and the caller fills them in.
    /// </summary>
    public AppDialogViewModel(string? headlineText, bool hasButtons = true, ProductInfo? productInfo = null)
    {
        Headline = headlineText;
        HasButtons = hasButtons;
        ProductInfo = productInfo;
        DescriptionTextVM = new LabelViewModel();
        PrimaryButtonViewModel = new ButtonViewModel();
        DestructiveButtonViewModel = new ButtonViewModel();
        SecondaryButtonViewModel = new ButtonViewModel();
        HeroButtonViewModel = new ButtonViewModel();
    }

    public ImageType? FeatureIcon
    {
        get => _featureIcon;
        set => Set(ref _featureIcon, value);
    }

    public FontImageEnum? FeatureFontIcon
    {
        get => _featureFontIcon;
        set => Set(ref _featureFontIcon, value);
    }

    public string? Headline
    {
        get => _headline;
        set => Set(ref _headline, value);
    }

    public Color BackgroundColour
    {
        get => _backgroundColour;
        set => Set(ref _backgroundColour, value);
    }

    public LabelViewModel DescriptionTextVM { get; }

    public bool HasButtons { get; }

    public ProductInfo? ProductInfo { get; }

    public ButtonViewModel PrimaryButtonViewModel { get; }

    public ButtonViewModel DestructiveButtonViewModel { get; }

    public ButtonViewModel SecondaryButtonViewModel { get; }

    public ButtonViewModel HeroButtonViewModel { get; }

    /// <summary>
    /// Zero by default; a plain property with no change notification.
    /// </summary>
    public int DurationInSeconds { get; set; } = 0;

    public override void NotifyDialogHasBeenDismissed()
    {
    }
}
