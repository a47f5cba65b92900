/*
 * Runs a product tutorial as swipeable steps. Each step shows either a still image in a
 * TutorialView or a looping video in a MediaElement, above a body text and a description. Swiping
 * on the top area or on the text stack runs the view model's next or previous command. Changes
 * reported through OnCurrentStepChanged switch between the image and the video and update
 * whichever one is shown. The handler is attached on load and removed on unload, where the video
 * is also stopped. Autoplay follows the iOS background and foreground transitions.
 */
using CommunityToolkit.Maui.Views;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Handlers.PlatformViews.SKWeb;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Features.ProductSetup.Support;
using OneApp.PageModels.Features.ProductSetup.Tutorial;
using OneApp.Styles;

namespace OneApp.Pages.ProductSetup.Tutorial;

public class ProductTutorialPage : ContentArchetypeBase
{
    readonly ProductTutorialViewModel _viewModel;
    readonly BodyTextView _bodyText = new();
    readonly DescriptionView _descriptionText = new();
    readonly TutorialView _tutorialView = new();
    readonly MediaElement _videoView = new();
    readonly Grid _topContainerGrid = new();
    readonly AppStackLayout _stack = new(StackOrientation.Vertical);

    public ProductTutorialPage(ProductTutorialViewModel viewModel) : base(viewModel, true)
    {
        _viewModel = viewModel;

        SetupSwipeGestures();
        SetupTopContainer();
        SetupBodyText();
    }

    protected override void OnEnteringForeground_iOSOnly()
    {
        _videoView.ShouldAutoPlay = true;
        base.OnEnteringForeground_iOSOnly();
    }

    protected override void OnGoingToBackground_iOSOnly()
    {
        _videoView.ShouldAutoPlay = false;
        base.OnGoingToBackground_iOSOnly();
    }

    protected override void OnViewLoading()
    {
        base.OnViewLoading();

        _videoView.ShouldAutoPlay = true;
        _viewModel.OnCurrentStepChanged += OnCurrentStepChanged;
        // Called once by hand, so the step that is current at load time appears without waiting
        // for a change event.
        OnCurrentStepChanged(_viewModel.CurrentStep);
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        // Sets the left and right margins to zero and keeps the top and bottom ones, so the top
        // content spans the full width.
        TopContent.Margin = new Thickness(0, TopContent.Margin.Top, 0, TopContent.Margin.Bottom);
    }

    protected override void OnViewUnloading()
    {
        base.OnViewUnloading();
        _videoView.ShouldAutoPlay = false;
        // The player is stopped and its platform handler detached before unsubscribing. After
        // that, a step change no longer reaches this page.
        _videoView.Stop();
        _videoView.Handler?.DisconnectHandler();
        _viewModel.OnCurrentStepChanged -= OnCurrentStepChanged;
    }

    void SetupSwipeGestures()
    {
        // A left swipe moves forward and a right swipe moves back. The same two recognizers are
        // added to both the top grid and the text stack, so either area responds.
        var rightSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Left, Command = _viewModel.NextCommand } ;
        var leftSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right, Command = _viewModel.PreviousCommand };
        _topContainerGrid.GestureRecognizers.Add(rightSwipe);
        _topContainerGrid.GestureRecognizers.Add(leftSwipe);
        _stack.GestureRecognizers.Add(rightSwipe);
        _stack.GestureRecognizers.Add(leftSwipe);
    }

    void SetupTopContainer()
    {
        TopContainer = _topContainerGrid;
        TopContainer.BackgroundColor = RalvinexColors.White;

        // InputTransparent because the images doesn't force their size,
        // so the bodytext labels allocates itself on top of the images, making the swipe area too small on those elements
        _tutorialView.HorizontalOptions = LayoutOptions.FillAndExpand;
        _tutorialView.VerticalOptions = LayoutOptions.FillAndExpand;
        _tutorialView.BackgroundColor = RalvinexColors.White;
        _tutorialView.InputTransparent = true;
        _topContainerGrid.Children.Add(_tutorialView);

        // Image and video share one grid cell. The video starts hidden and is shown only for steps
        // marked as video tutorials.
        _videoView.IsVisible = false;
        _videoView.BackgroundColor = RalvinexColors.White;
        _videoView.ShouldLoopPlayback = true;
        _videoView.HorizontalOptions = LayoutOptions.FillAndExpand;
        _videoView.VerticalOptions = LayoutOptions.FillAndExpand;
        _topContainerGrid.Children.Add(_videoView);
    }


    void SetupBodyText()
    {
        _bodyText.SetBinding(BodyTextView.SpanTextProperty, nameof(_viewModel.BodyText));

        // InputTransparent because this labels allocates itself on top of the images,
        // making the swipe area too small on those elements
        _bodyText.InputTransparent = true;

        _descriptionText.HorizontalTextAlignment = TextAlignment.Start;
        _descriptionText.TextColor = RalvinexColors.MetaGrey;
        _descriptionText.SetBinding(LabelBase.SpanTextProperty, nameof(_viewModel.DescriptionText));

        // InputTransparent because this labels allocates itself on top of the images,
        // making the swipe area too small on those elements
        _descriptionText.InputTransparent = true;

        _stack.Children.Add(_bodyText);
        _stack.Children.Add(_descriptionText);
        Container = _stack;
    }

    void OnCurrentStepChanged(ProductTutorialStep currentStep)
    {
        if (currentStep is not null)
        {
            PerformImageStepChanges(currentStep);
            // The image change is applied first and synchronously. The video change is async void,
            // so this handler returns while its fades are still running.
            PerformVideoStepChangeAsync(currentStep);
        }
    }

    async void PerformVideoStepChangeAsync(ProductTutorialStep currentStep)
    {
        // Fades out before changing visibility or source, so a non-video step leaves the video
        // hidden at opacity 0. When a video step has a null VideoUrl, the previous source is kept.
        // The view fades back in after a 400 ms pause.
        await _videoView.FadeTo(0);
        _videoView.IsVisible = currentStep.IsVideoTutorial;
        if (!currentStep.IsVideoTutorial) return;

        if (currentStep.VideoUrl is not null)
        {
            _videoView.Source = currentStep.VideoUrl;
        }

        await Task.Delay(400);
        await _videoView.FadeTo(1);
    }

    void PerformImageStepChanges(ProductTutorialStep currentStep)
    {
        _tutorialView.IsVisible = !currentStep.IsVideoTutorial;
        if (currentStep.IsVideoTutorial) return;

        _tutorialView.UpdateStep(currentStep, _viewModel.ProductInfo);
    }
}
