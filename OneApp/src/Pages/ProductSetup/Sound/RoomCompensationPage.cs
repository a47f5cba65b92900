/*
 * Drives the room compensation screen through three parts. A top grid layers a looping scan
 * animation under the product image, a body holds bound text, and a hidden full-screen overlay
 * carries a measuring animation and a dot-animated label. The constructor builds all three, and
 * while loaded the page listens for state changes from the page model. Measure shows the overlay
 * and starts both animations, Error hides it and stops the label animation, and NotActive rebuilds
 * every view. Views are detached from any parent layout before being re-added, so a rebuild can
 * reuse them.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Media;
using OneApp.Controls.Views.Text;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Features.ProductSetup.Sound;
using OneApp.Resources;

namespace OneApp.Pages.ProductSetup.Sound;

public class RoomCompensationPage : ContentArchetypeBase
{
    private readonly RoomCompensationViewModel _pageModel;

    private readonly BodyTextView _bodyText = new BodyTextView();
    private readonly Grid _topContainerGrid = new Grid();
    private readonly Grid _bodyGrid = new Grid();
    private CustomImage _productImage = new CustomImage();
    private readonly AppAnimationView _animation = new AppAnimationView();

    private readonly Grid _overlay = new();
    private readonly AppAnimationView _measuringAnimation = new();
    /// <summary>
    /// This is reassigned by every SetupOverlay call, so it always refers to the label of the
    /// latest overlay build.
    /// </summary>
    private LabelDotLoadingAnimation? _labelAnimator;

    public RoomCompensationPage(RoomCompensationViewModel pageModel) : base(pageModel, true)
    {
        _pageModel = pageModel;
        SetupViews();
    }

    protected override void OnViewLoading()
    {
        base.OnViewLoading();

        // Subscribing on load and unsubscribing on unload keeps state changes from reaching a page
        // that is not shown.
        _pageModel.OnCurrentStateChanged += OnCurrentStateChanged;
    }

    protected override void OnViewUnloading()
    {
        base.OnViewUnloading();

        // Stops the dot animation when the page unloads.
        _labelAnimator?.Stop();

        _pageModel.OnCurrentStateChanged -= OnCurrentStateChanged;
    }

    private void SetupTopContainer()
    {
        _topContainerGrid.HorizontalOptions = LayoutOptions.Center;
        TopContainer = _topContainerGrid;

        // The current image is detached from the grid before a new instance replaces the field;
        // otherwise the old one would stay in the grid.
        RemoveIfHasParent(_productImage);
        // ShowStereo selects the stand-mode image; otherwise the standard image is used.
        _productImage = new CustomImage
        {
            ProductInfo = _pageModel.ProductInfo,
            ProductImage = (_pageModel.ShowStereo)
                ? ProductImageType.StandModeOne
                : ProductImageType.StandardImage,
            Aspect = Aspect.AspectFit
        };

        _animation.AutoPlay = true;
        _animation.RepeatMode = MPowerKit.Lottie.RepeatMode.Infinite;
        _animation.AnimationType = LottieAnimationTypes.RoomCompensationScanAnimation;
        _animation.VerticalOptions = LayoutOptions.Fill;
        _animation.HorizontalOptions = LayoutOptions.Fill;
        RemoveIfHasParent(_animation);
        // The animation is added before the image, so the image draws on top of the scan
        // animation.
        _topContainerGrid.Children.Add(_animation);

        RemoveIfHasParent(_productImage);
        _topContainerGrid.Children.Add(_productImage);
    }

    private void SetupBodyText()
    {
        var contentContainer = new StackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.Fill
        };

        RemoveIfHasParent(_bodyText);
        contentContainer.Children.Add(_bodyText);
        // Each call adds a new stack to the shared body grid.
        _bodyGrid.Children.Add(contentContainer);

        _bodyText.SetBinding(BodyTextView.SpanTextProperty, nameof(_pageModel.BodyText));
        // When CenterInfoText is true the body text is centred; when false it is aligned to the
        // start.
        _bodyText.SetBinding(View.HorizontalOptionsProperty, nameof(_pageModel.CenterInfoText), converter: new BoolToObjectConverter
        {
            TrueObject = LayoutOptions.Center,
            FalseObject = LayoutOptions.Start
        });
        _bodyText.SetBinding(BodyTextView.MetaSpanTextProperty, nameof(_pageModel.InfoText));

        Container = _bodyGrid;
    }

    private void SetupOverlay()
    {
        _overlay.Background = Colors.White;
        // AutoPlay is off, so the measurement animation waits for StartMeasure to call Play.
        _measuringAnimation.AutoPlay = false;
        _measuringAnimation.AnimationType = LottieAnimationTypes.RoomCompensationMeasurement;
        _measuringAnimation.HorizontalOptions = LayoutOptions.Center;
        _measuringAnimation.VerticalOptions = LayoutOptions.Center;
        _measuringAnimation.HeightRequest = 400;
        _measuringAnimation.WidthRequest = 400;
        // A scale of 3 renders the 400 by 400 request at three times that size.
        _measuringAnimation.Scale = 3;

        var measuringAnimationLabel = new H2Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };
        // The animator is tied to this build's new label and to ListeningText as read now.
        _labelAnimator = new LabelDotLoadingAnimation(measuringAnimationLabel, _pageModel.ListeningText);

        // Clearing first keeps a rebuild from leaving old overlay children in place. The label is
        // added after the animation, so it draws on top.
        _overlay.Children.Clear();
        RemoveIfHasParent(_measuringAnimation);
        _overlay.Children.Add(_measuringAnimation);
        RemoveIfHasParent(measuringAnimationLabel);
        _overlay.Children.Add(measuringAnimationLabel);

        _overlay.IsVisible = false;
        FullScreenView = _overlay;
    }

    private void OnCurrentStateChanged()
    {
        // Any other state leaves the views unchanged.
        switch (_pageModel.CurrentState)
        {
            case Core.Models.Product.RoomCompensation.RoomCompensationProcessState.Error:
                StopMeasure();
                _labelAnimator?.Stop();
                break;
            case Core.Models.Product.RoomCompensation.RoomCompensationProcessState.NotActive:
                SetupViews();
                break;
            case Core.Models.Product.RoomCompensation.RoomCompensationProcessState.Measure:
                StartMeasure();
                _labelAnimator?.Start();
                break;
        }
    }

    private void StartMeasure()
    {
        _overlay.IsVisible = true;
        _measuringAnimation.Play();
    }

    private void StopMeasure()
    {
        _overlay.IsVisible = false;
    }

    private void SetupViews()
    {
        // Each step fills its own slot: TopContainer, Container, then FullScreenView.
        SetupTopContainer();
        SetupBodyText();
        SetupOverlay();
    }

    private void RemoveIfHasParent(View view)
    {
        // Only Layout parents are handled; a view under any other kind of parent stays attached.
        if (view.Parent is Layout layout)
        {
            layout.Remove(view);
        }
    }
}
