/*
 * Shows a sheet with two product images on either side of a centre area, which holds a title
 * image, two line animations and a status animation, plus title, description and status text and
 * calibrate/disable buttons. The constructor gives the model four callbacks, so the model decides
 * when the line animations and the status fade run. Setup order matters: SetUpComponents creates
 * the spinner that SetUpGrid places, and SetUpGrid creates the rows that SetUpBindings binds.
 * Opening the sheet starts the model's sweet spot manager without waiting for it, and closing
 * completes CompletionTask with the model's IsCalibrated value.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Converters;
using OneApp.Controls.Extensions;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Images;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.SweetSpot;

namespace OneApp.Views.ProductControl.SweetSpot;

public class FlexibleSweetSpotExperienceSheet : TitleSwipeSheetBase
{
    /// <summary>
    /// Fade lengths in milliseconds, as FadeTo takes them: 1500 ms to show the status and 100 ms to
    /// hide most of it again.
    /// </summary>
    private const uint StatusAnimationDuration = 1500;
    private const uint ResetStatusAnimationDuration = 100;
    private const int ProductImageSize = 200;
    private const int LineAnimationSize = 90;
    private const int StatusAnimationSize = 70;
    /// <summary>
    /// Speed multipliers for the animation views. The status animation plays at half speed. The
    /// line animations start at 1, and only the sign of their speed is flipped after that.
    /// </summary>
    private const float StatusAnimationSpeed = 0.5f;
    private const float CalibrationAnimationSpeed = 1f;
    private readonly FlexibleSweetSpotExperienceSheetModel _model;
    private readonly H3Label _titleLabel = new();
    private readonly B21Label _descriptionLabel = new();
    private readonly CustomImage _productImageLeft = new();
    private readonly CustomImage _productImageRight = new();
    private readonly CustomImage _centerImage = new();
    private readonly AppAnimationView _leftLineAnimationView = new();
    private readonly AppAnimationView _rightLineAnimationView = new();
    private readonly AppAnimationView _statusAnimationView = new();
    private readonly B12Label _statusTitleLabel = new();
    private readonly B21Label _statusDescriptionLabel = new();
    private readonly PrimaryButton _calibrateButton = new();
    private readonly SmallSecondaryButton _disableCalibrationButton = new();
    /// <summary>
    /// These three fields are not readonly because they are assigned in setup methods rather than
    /// in field initialisers.
    /// </summary>
    private LoadingSpinnerWithDescription _initialisingSpinner;
    private StackLayout _initialisingRow;
    private StackLayout _buttonsRow;
    /// <summary>
    /// Completed once, when the sheet closes; callers await CompletionTask to learn whether
    /// calibration succeeded.
    /// </summary>
    private readonly TaskCompletionSource<bool> _completionSource = new();

    public FlexibleSweetSpotExperienceSheet(FlexibleSweetSpotExperienceSheetModel model)
    {
        _model = model;
        // The callbacks are set before Opened starts the manager, so the model can call them as
        // soon as it runs.
        _model.StartStatusAnimationCallbackAsync = StartStatusAnimationAsync;
        _model.ResetStatusAnimationCallbackAsync = ResetStatusAnimationAsync;
        _model.StartCalibratingAnimationCallback = StartCalibratingAnimation;
        _model.ResetCalibratingAnimationCallback = ResetCalibratingAnimation;
        // The order matters, because each step uses objects created by the step before it.
        SetUpComponents();
        SetUpGrid();
        SetUpBindings();
    }

    public override bool AllowFullPage => true;
    public Task<bool> CompletionTask => _completionSource.Task;

    public override void Opened()
    {
        // The task is handed to BackgroundTask and not awaited, so Opened returns straight away.
        BackgroundTask.RunNonBlocking(_model.StartSweetSpotManagerAsync(), true);
    }

    public override void Closed(bool isCancelled)
    {
        // TrySetResult makes a second close harmless. The result is IsCalibrated at the moment of
        // closing, whether or not the sheet was cancelled.
        _completionSource.TrySetResult(_model.IsCalibrated);
        base.Closed(isCancelled);
    }

    private void SetUpComponents()
    {
        SetUpLabels();
        SetUpImages();
        SetUpAnimations();
    }

    private void SetUpGrid()
    {
        // Rows are title, description, image area, status title, status description and buttons.
        // The four 1* rows and the 5* row split the space left after the auto row: with 9 stars in
        // total, the image area gets 5/9 of it.
        var grid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = new GridLength(5, GridUnitType.Star) },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto }
            },
            RowSpacing = SharedDimens.Spacing16,
            Padding = new Thickness(SharedDimens.Spacing16, 0)
        };

        var descriptionContainer = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(SharedDimens.Spacing36, 0),
            Children = { _descriptionLabel }
        };

        // Columns of 2*, 1* and 2* give the centre image one fifth of the width, with a line
        // animation on each side.
        var animationContainer = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(2, GridUnitType.Star))
            }
        };

        animationContainer
            .AddWithSpan(_leftLineAnimationView)
            .AddWithSpan(_centerImage, column: 1)
            .AddWithSpan(_rightLineAnimationView, column: 2);

        // Both children sit in the same single cell, so the status animation is drawn over the
        // lines and centre image and replaces them visually when they fade.
        var centerStack = new Grid
        {
            Children = { animationContainer, _statusAnimationView }
        };

        // The negative side margins widen this row by 48 on each side beyond its parent's padding.
        // The 1*, 2*, 1* columns give half the width to the centre stack.
        var productImageContainer = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = SharedDimens.Spacing16,
            Margin = new Thickness(-SharedDimens.Spacing48, 0)
        };

        productImageContainer
            .AddWithSpan(_productImageLeft)
            .AddWithSpan(centerStack, column: 1)
            .AddWithSpan(_productImageRight, column: 2);

        _buttonsRow = new StackLayout
        {
            Margin = new Thickness(0, SharedDimens.Spacing16),
            Spacing = SharedDimens.Spacing8,
            HorizontalOptions = LayoutOptions.Fill,
            Children =
            {
                _calibrateButton,
                _disableCalibrationButton
            }
        };

        // _initialisingSpinner must already exist here; SetUpAnimations creates it during
        // SetUpComponents.
        _initialisingRow = new StackLayout
        {
            Children = { _initialisingSpinner }
        };

        // The button row and the initialising row share row 5 and overlap. Which one shows depends
        // only on the opacity bindings set in SetUpBindings.
        grid
            .AddWithSpan(_titleLabel, 0)
            .AddWithSpan(descriptionContainer, 1)
            .AddWithSpan(productImageContainer, 2)
            .AddWithSpan(_statusTitleLabel, 3)
            .AddWithSpan(_statusDescriptionLabel, 4)
            .AddWithSpan(_buttonsRow, 5)
            .AddWithSpan(_initialisingRow, 5);

        Content = grid;
    }

    private void SetUpBindings()
    {
        _titleLabel.AttachViewModel(_model.TitleViewModel);
        _descriptionLabel.AttachViewModel(_model.DescriptionViewModel);
        _statusTitleLabel.AttachViewModel(_model.StatusTitleViewModel);
        _statusDescriptionLabel.AttachViewModel(_model.StatusDescriptionViewModel);
        _calibrateButton.AttachViewModel(_model.CalibrateButtonViewModel);
        _disableCalibrationButton.AttachViewModel(_model.DisableCalibrationButtonViewModel);
        // The status labels start fully transparent; StartStatusAnimationAsync fades them in and
        // ResetStatusAnimationAsync fades them out.
        _statusTitleLabel.Opacity = 0.0;
        _statusDescriptionLabel.Opacity = 0.0;

        _productImageLeft.BindingContext = _model;
        _productImageRight.BindingContext = _model;
        // nameof gives the plain string "ProductInfo", which is resolved against the
        // BindingContext set just above.
        _productImageLeft.SetBinding(CustomImage.ProductInfoProperty, nameof(_model.ProductInfo));
        _productImageRight.SetBinding(CustomImage.ProductInfoProperty, nameof(_model.ProductInfo));

        _statusAnimationView.BindingContext = _model;
        _statusAnimationView.SetBinding(AppAnimationView.AnimationTypeProperty, nameof(_model.SweetSpotStatusAnimationType));

        // The two converters take the same arguments in swapped order. Bound to the same
        // IsInitialising flag, they give the initialising row and the button row opposite
        // opacities.
        var opacityConverter = new BoolToOpacityConverter(1, 0);
        var inverseOpacityConverter = new BoolToOpacityConverter(0, 1);

        _initialisingRow.BindingContext = _model;
        _initialisingRow.SetBinding(OpacityProperty, nameof(_model.IsInitialising), converter: opacityConverter);

        _buttonsRow.BindingContext = _model;
        _buttonsRow.SetBinding(OpacityProperty, nameof(_model.IsInitialising), converter: inverseOpacityConverter);

        _leftLineAnimationView.BindingContext = _model;
        _rightLineAnimationView.BindingContext = _model;
        // Both line animations become visible or hidden together, following
        // ShowCalibrationAnimation.
        _leftLineAnimationView.SetBinding(OpacityProperty, nameof(_model.ShowCalibrationAnimation), converter: opacityConverter);
        _rightLineAnimationView.SetBinding(OpacityProperty, nameof(_model.ShowCalibrationAnimation), converter: opacityConverter);
    }

    /// <summary>
    /// Fades the centre image out while the status animation and labels fade in, all over 1500 ms
    /// at once. The status animation is played only after every fade has finished.
    /// </summary>
    private async Task StartStatusAnimationAsync()
    {
        var tasks = new List<Task<bool>>
        {
            _centerImage.FadeTo(0.0, StatusAnimationDuration),
            _statusAnimationView.FadeTo(1.0, StatusAnimationDuration),
            _statusTitleLabel.FadeTo(1.0, StatusAnimationDuration),
            _statusDescriptionLabel.FadeTo(1.0, StatusAnimationDuration),
        };
        
        // WhenAll finishes when the longest fade does, here after about 1.5 s.
        await Task.WhenAll(tasks);
        
        _statusAnimationView.Play();
    }

    private void StartCalibratingAnimation()
    {
        ReverseAndStartCalibrationAnimations(isStarting: true);
    }

    private void ResetCalibratingAnimation()
    {
        ReverseAndStartCalibrationAnimations(isStarting: false);
    }

    /// <summary>
    /// The centre image and labels change in 100 ms, while the status animation view fades over
    /// 1500 ms. The awaited task therefore ends after the longer fade.
    /// </summary>
    private async Task ResetStatusAnimationAsync()
    {
        var tasks = new List<Task<bool>>
        {
            _centerImage.FadeTo(1.0, ResetStatusAnimationDuration),
            _statusAnimationView.FadeTo(0.0, StatusAnimationDuration),
            _statusTitleLabel.FadeTo(0.0, ResetStatusAnimationDuration),
            _statusDescriptionLabel.FadeTo(0.0, ResetStatusAnimationDuration),
        };
        
        await Task.WhenAll(tasks);
    }

    /// <summary>
    /// The speed direction is set before Play, so each line animation runs forward when starting
    /// and backward when resetting.
    /// </summary>
    private void ReverseAndStartCalibrationAnimations(bool isStarting)
    {
        ReverseAnimationViewSpeed(_leftLineAnimationView, isStarting);
        ReverseAnimationViewSpeed(_rightLineAnimationView, isStarting);
        _leftLineAnimationView.Play();
        _rightLineAnimationView.Play();
    }
    
    private void SetUpLabels()
    {
        _titleLabel.HorizontalTextAlignment = TextAlignment.Center;
        _descriptionLabel.HorizontalOptions = LayoutOptions.Center;
        _descriptionLabel.HorizontalTextAlignment = TextAlignment.Justify;
        _descriptionLabel.AllowMultiLine();
        _statusTitleLabel.HorizontalTextAlignment = TextAlignment.Center;
        _statusDescriptionLabel.HorizontalTextAlignment = TextAlignment.Center;
        _statusDescriptionLabel.Padding = new Thickness(SharedDimens.Spacing36, 0);
        _statusDescriptionLabel.AllowMultiLine();
    }

    private void SetUpImages()
    {
        _productImageLeft.ProductImage = ProductImageType.CircleOuter;
        _productImageLeft.VerticalOptions = LayoutOptions.Fill;
        _productImageLeft.HeightRequest = ProductImageSize;
        _productImageLeft.WidthRequest = ProductImageSize;
        _centerImage.VerticalOptions = LayoutOptions.Center;
        _centerImage.HorizontalOptions = LayoutOptions.Center;
        _centerImage.LocalImage = ImageType.PerformicTitleWhite;
        _centerImage.HeightRequest = SharedDimens.SmallFilledButtonHeight;
        _productImageRight.ProductImage = ProductImageType.CircleOuter;
        _productImageRight.VerticalOptions = LayoutOptions.Fill;
        _productImageRight.HeightRequest = ProductImageSize;
        _productImageRight.WidthRequest = ProductImageSize;
        // A horizontal scale of -1 mirrors the right image, so it faces the left one.
        _productImageRight.ScaleX = -1;
    }

    private void SetUpAnimations()
    {
        _statusAnimationView.VerticalOptions = LayoutOptions.Center;
        _statusAnimationView.HorizontalOptions = LayoutOptions.Center;
        _statusAnimationView.HeightRequest = StatusAnimationSize;
        _statusAnimationView.WidthRequest = StatusAnimationSize;
        _statusAnimationView.InputTransparent = true;
        _statusAnimationView.AutoPlay = true;
        _statusAnimationView.Speed = StatusAnimationSpeed;
        // The spinner is built here because it needs the model's view model, and it must exist
        // before SetUpGrid puts it in the initialising row.
        _initialisingSpinner = new LoadingSpinnerWithDescription(_model.InitialisingSpinnerViewModel);
        SetUpLineAnimationView(_leftLineAnimationView, LottieAnimationTypes.ConnectLinesLeft);
        SetUpLineAnimationView(_rightLineAnimationView, LottieAnimationTypes.ConnectLinesRight);
    }

    private void SetUpLineAnimationView(AppAnimationView animationView, LottieAnimationTypes animationType)
    {
        animationView.AnimationType = animationType;
        animationView.VerticalOptions = LayoutOptions.Center;
        animationView.HorizontalOptions = LayoutOptions.Center;
        animationView.HeightRequest = LineAnimationSize;
        animationView.WidthRequest = LineAnimationSize;
        animationView.InputTransparent = true;
        // The line animations never play on their own. They run only when the model calls the
        // start or reset callbacks.
        animationView.AutoPlay = false;
        animationView.Speed = CalibrationAnimationSpeed;
    }

    /// <summary>
    /// Reverses the speed only when its sign is wrong for the requested direction, so repeated
    /// calls with the same flag do nothing. For example, a speed of 1 with isStarting false is
    /// greater than 0 and gets reversed, while a second reset finds it below 0 and leaves it. A
    /// speed of 0 is never reversed.
    /// </summary>
    private void ReverseAnimationViewSpeed(AppAnimationView animationView, bool isStarting)
    {
        if (isStarting)
        {
            if (animationView.Speed < 0)
            {
                animationView.ReverseAnimationSpeed();
            }
        }
        else
        {
            if (animationView.Speed > 0)
            {
                animationView.ReverseAnimationSpeed();
            }
        }
    }
}
