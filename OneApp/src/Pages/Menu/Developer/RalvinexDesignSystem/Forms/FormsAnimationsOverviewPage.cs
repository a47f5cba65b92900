/*
 * Builds a demo page for RalvinexAnimationWrapper. It shows an orange uppercase header and two
 * wrapped product images: one uses ScaleAndFade and the other SlideAndFade, each with None as the
 * second type. A button below replays both enter animations. Each image binds its ProductInfo to
 * the ProductInfo path of its binding context. The view loading and unloading hooks are empty
 * overrides.
 */
using OneApp.Controls.Views.Custom;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.Styles;
using OneApp.Utilities;

using Command = Microsoft.Maui.Controls.Command;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

/// <summary>
/// Animations overview page
/// </summary>
public class FormsAnimationsOverviewPage : BasePage
{
    #region [Fields]

    //--- Fields -----------------------------------------------------------------------------------------------------
    private readonly FormsAnimationOverviewPageViewModel _viewModel;

    #endregion
    
    /// <summary>
    /// Create an instance of the FormsAnimationsOverviewPage
    /// </summary>
    public FormsAnimationsOverviewPage(FormsAnimationOverviewPageViewModel viewModel)
        : base(viewModel)
    {
        //--- Fields ---
        _viewModel = viewModel;
        //--- Other ---
        var rootStack = new StackLayout();
        // The stack becomes the page content before any children are added. The helpers below
        // append to it in order, and that order sets the top-to-bottom layout.
        Content = rootStack;

        AddHeader(rootStack, "RalvinexAnimationWrapper");
        
        CreateAnimationWrappers(rootStack);
    }

    /// <inheritdoc/>
    protected override void OnViewLoading()
    {
    }

    /// <inheritdoc/>
    protected override void OnViewUnloading()
    {
    }

    /// <summary>
    /// Add a header label to the stack layout
    /// </summary>
    private static void AddHeader(StackLayout stackLayout, string text)
    {
        var header = new Label
        {
            TextColor = RalvinexColors.White,
            Text = text,
            BackgroundColor = Colors.Orange,
            Padding = 20,
            TextTransform = TextTransform.Uppercase
        };
        stackLayout.Children.Add(header);
    }
    
    
    /// <summary>
    /// Create animation wrappers and add them to the root stack layout
    /// </summary>
    private void CreateAnimationWrappers(StackLayout rootStack)
    {
        // Each wrapper calls CreateViewToAnimate, so the two wrappers get separate image instances
        // with the same binding.
        var animationWrapperScale = new RalvinexAnimationWrapper(CreateViewToAnimate(), 
            RalvinexAnimationWrapperTypesEnum.ScaleAndFade, 
            RalvinexAnimationWrapperTypesEnum.None);
        rootStack.Children.Add(animationWrapperScale);
        
        var animationWrapperSlide = new RalvinexAnimationWrapper(CreateViewToAnimate(),
            RalvinexAnimationWrapperTypesEnum.SlideAndFade, 
            RalvinexAnimationWrapperTypesEnum.None);
        rootStack.Children.Add(animationWrapperSlide);
        
        var replayButton = new Button { Text = "Replay animations" };
        // The replays are awaited one after the other, so the slide wrapper's replay starts only
        // after the task from the scale wrapper's replay completes.
        replayButton.Command = new Command(async void () =>
        {
            await animationWrapperScale.ReplayEnterAnimationAsync();
            await animationWrapperSlide.ReplayEnterAnimationAsync();
        });
        rootStack.Children.Add(replayButton);
    }

    /// <summary>
    /// Create view to animate
    /// </summary>
    private View CreateViewToAnimate()
    {
        var customImage = new CustomImage
        {
            HeightRequest = 100
        };
        // The binding path is the string "ProductInfo". It resolves against whatever binding
        // context the image has, not against _viewModel directly.
        customImage.SetBinding(CustomImage.ProductInfoProperty, nameof(_viewModel.ProductInfo));

        return customImage;
    }
}
