/*
 * Holds the content of a hero dialog: optional headline and description, plus an animation, font
 * icon, product type, product image and video source fixed at construction, and five button view
 * models created empty for the caller to configure. A TaskCompletionSource lets code await the
 * dialog's outcome, and dismissing the dialog completes it with false.
 */
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.Views.Dialog;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using System.Threading.Tasks;

namespace OneApp.Controls.ViewModels.Dialogs;

public class HeroDialogViewModel : DialogBaseViewModel
{
    private string? _headline;
    private string? _description;

    /// <summary>
    /// Awaiters get false from NotifyDialogHasBeenDismissed; any other result has to be set before
    /// dismissal, because only the first completion counts.
    /// </summary>
    public TaskCompletionSource<bool> TaskCompletionSource { get; private set; } = new ();

    /// <summary>
    /// productImageType defaults to RalvinexSymbolZero, so it is non-null unless null is passed
    /// explicitly.
    /// </summary>
    public HeroDialogViewModel(string? title = null, string? description = null, LottieAnimationTypes? animation = null, FontImageEnum? fontIcon = null, ProductType? productType = null,  ProductImageType? productImageType = OneApp.Core.Models.Images.ProductImageType.RalvinexSymbolZero, string? videoSource = null)
    {
        Headline = title;
        Description = description;
        Animation = animation;
        FontIcon = fontIcon;
        ProductType = productType;
        ProductImageType = productImageType;
        VideoSource = videoSource;
        PrimaryButtonViewModel = new ButtonViewModel();
        HeroButtonViewModel = new ButtonViewModel();
        SmallPrimaryButtonViewModel = new ButtonViewModel();
        SecondaryButtonViewModel = new ButtonViewModel();
        SmallSecondaryButtonViewModel = new ButtonViewModel();
    }

    public ProductType? ProductType { get; }

    public ProductImageType? ProductImageType { get; }

    public FontImageEnum? FontIcon { get; }

    public LottieAnimationTypes? Animation { get; }

    public string? VideoSource { get; }

    public string? Headline
    {
        get => _headline;
        set => Set(ref _headline, value);
    }

    public string? Description
    {
        get => _description;
        set => Set(ref _description, value);
    }

    public override void NotifyDialogHasBeenDismissed()
    {

        // TrySetResult rather than SetResult, so a task already completed elsewhere or by an
        // earlier dismissal keeps its result and no exception is thrown.
        TaskCompletionSource.TrySetResult(false);
    }

    public ButtonViewModel PrimaryButtonViewModel { get; }

    public ButtonViewModel HeroButtonViewModel { get; }

    public ButtonViewModel SmallPrimaryButtonViewModel { get; }

    public ButtonViewModel SecondaryButtonViewModel { get; }

    public ButtonViewModel SmallSecondaryButtonViewModel { get; }
}
