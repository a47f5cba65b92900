/*
 * Drives a sheet where the user calibrates a product's sound toward their position ("sweet spot")
 * or resets that calibration, then shows the outcome through label texts, a status animation type
 * and analytics. StartSweetSpotManagerAsync runs first: it shows a spinner while the manager opens
 * a session, then records which side is closer. The two button commands run CalibrateSoundAsync
 * and DisableCalibrationAsync. Whether they can run depends on IsInitialising, IsCalibrating and
 * the calibration state, and each of those setters re-queries both commands. Every status change
 * ends in the view-supplied animation callbacks, which are called directly, so the view must
 * assign them before any of these paths run.
 */
using System;
using System.Threading.Tasks;
using OneApp.Strings;
using OneApp.Application.Interfaces.Managers;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Services;
using OneApp.Controls.LoadingSpinners;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Messaging.Analytics.SweetSpot;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.SweetSpot;
using Microsoft.Maui.Devices;

namespace OneApp.ViewModels.ProductControl.SweetSpot;

using SweetSpot = OneApp.Core.Models.Product.SweetSpot.SweetSpot;

public class FlexibleSweetSpotExperienceSheetModel : ViewModelBase
{
    #region Private Fields

    private readonly ISweetSpotManager _sweetSpotManager;
    private readonly ITinyMessengerHub _messenger;

    /// <summary>
    /// Starts true so both commands stay disabled and the calibration animation stays hidden until
    /// StartSweetSpotManagerAsync finishes.
    /// </summary>
    private bool _isInitialising = true;
    private bool _isCalibrating = false;
    private bool _isCloserToLeftProduct;
    private bool _showCalibrationAnimation = true;
    private LottieAnimationTypes _sweetSpotStatusAnimationType;
    private SweetSpotCalibrationState _sweetSpotCalibrationState;

    #endregion

    #region Constructors

    public FlexibleSweetSpotExperienceSheetModel(IProduct product)
    {
        _sweetSpotManager = ServiceHelper.GetService<ISweetSpotManager>();
        _messenger = ServiceHelper.GetService<ITinyMessengerHub>();

        Product = product;

        TitleViewModel = new LabelViewModel(isBold: true) { Text = FeatureResources.FlexibleSweetSpotExperienceTitle };
        DescriptionViewModel = new LabelViewModel(isBold: true) { Text = FeatureResources.FlexibleSweetSpotExperienceDescription };

        // Both status labels start with generic failure text; each success, failure or reset path
        // overwrites or hides it before the status animation plays.
        StatusTitleViewModel = new LabelViewModel(isBold: true) { Text = FeatureResources.FlexibleSweetSpotExperienceFailureGenericTitle };
        StatusDescriptionViewModel = new LabelViewModel(isBold: true) { Text = FeatureResources.FlexibleSweetSpotExperienceFailureGenericDescription };

        // The canExecute predicates are only re-evaluated when UpdateCalibrationButtonsCanExecute
        // notifies the commands.
        CalibrateButtonViewModel = new() {
            Text = FeatureResources.FlexibleSweetSpotExperienceCalibrate,
            Command = new AsyncRelayCommand(CalibrateSoundAsync, canExecute: CanCalibrateSound)
        };

        DisableCalibrationButtonViewModel = new() {
            Text = FeatureResources.FlexibleSweetSpotExperienceDisableCalibration,
            Command = new AsyncRelayCommand(DisableCalibrationAsync, canExecute: CanDisableCalibrationSound)
        };

        InitialisingSpinnerViewModel = new() {
            Description = FeatureResources.FlexibleSweetSpotExperienceInitialising
        };
    }

    #endregion

    #region Properties

    public LabelViewModel TitleViewModel { get; }
    public LabelViewModel DescriptionViewModel { get; }
    public LabelViewModel StatusTitleViewModel { get; }
    public LabelViewModel StatusDescriptionViewModel { get; }

    public ButtonViewModel CalibrateButtonViewModel { get; }
    public ButtonViewModel DisableCalibrationButtonViewModel { get; }

    public LoadingSpinnerWithDescriptionViewModel InitialisingSpinnerViewModel { get; }

    /// <summary>
    /// Set only by UpdateViewBasedOnCalibrationState, so it always follows the current calibration
    /// state.
    /// </summary>
    public LottieAnimationTypes SweetSpotStatusAnimationType
    {
        get => _sweetSpotStatusAnimationType;
        set => Set(ref _sweetSpotStatusAnimationType, value);
    }
    
    public ProductInfo ProductInfo => Product.ProductInfo;
    /// <summary>
    /// Supplied by the view; invoked without a null check by the status and reset methods.
    /// </summary>
    public Func<Task> StartStatusAnimationCallbackAsync { get; set; }
    public Func<Task> ResetStatusAnimationCallbackAsync { get; set; }
    public Action StartCalibratingAnimationCallback { get; set; }
    public Action ResetCalibratingAnimationCallback { get; set; }

    public bool IsCloserToLeftProduct
    {
        get => _isCloserToLeftProduct;
        set => Set(ref _isCloserToLeftProduct, value);
    }

    /// <summary>
    /// The setter also raises ShowCalibrationAnimation because that getter reads IsInitialising,
    /// and it refreshes the commands because CanCalibrateSound does too.
    /// </summary>
    public bool IsInitialising
    {
        get => _isInitialising;
        set
        {
            Set(ref _isInitialising, value);
            RaisePropertyChanged(nameof(ShowCalibrationAnimation));
            UpdateCalibrationButtonsCanExecute();
        }
    }

    public bool ShowCalibrationAnimation
    {
        // Example: stored value true while initialising yields false; the stored value shows again
        // once initialising ends.
        get => _showCalibrationAnimation && !IsInitialising;
        set => Set(ref _showCalibrationAnimation, value);
    }

    /// <summary>
    /// True only in the Successful state; this is what allows the disable command to run.
    /// </summary>
    public bool IsCalibrated => SweeSpotCalibrationState == SweetSpotCalibrationState.Successful;

    private bool IsCalibrating
    {
        get => _isCalibrating;
        set
        {
            Set(ref _isCalibrating, value);
            UpdateCalibrationButtonsCanExecute();
        }
    }

    private IProduct Product { get; }
    private SweetSpotCalibrationState SweeSpotCalibrationState
    {
        get => _sweetSpotCalibrationState;
        set
        {
            // Refreshing here matters because CanDisableCalibrationSound reads IsCalibrated, which
            // derives from this state.
            Set(ref _sweetSpotCalibrationState, value);
            UpdateCalibrationButtonsCanExecute();
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Call once the sheet opens; it refreshes the view, shows the calibration animation only when
    /// NotCalibrated, clears the calibrating animation, then sets initialising before awaiting the
    /// manager.
    /// </summary>
    public async Task StartSweetSpotManagerAsync()
    {
        UpdateViewBasedOnCalibrationState();
        ShowCalibrationAnimation = SweeSpotCalibrationState == SweetSpotCalibrationState.NotCalibrated;
        ResetCalibratingAnimationCallback();
        IsInitialising = true;
        SendAnalyticsForPressFeatureButton();

        try
        {
            var (sweetSpotResult, sweetSpotSession) = await _sweetSpotManager.StartBringSoundToMeAsync(Product);
            if (sweetSpotResult != SweetSpotResult.Successful)
            {
                // Cleared before the failure animation is awaited, so the buttons re-enable while
                // it plays; the finally block clears it again harmlessly.
                IsInitialising = false;
                await SetFailureStatusAsync(sweetSpotResult);
                return;
            }

            var sweetSpot = await sweetSpotSession.GetSweetSpotAsync();
            if (SweetSpot.IsError(sweetSpot))
            {
                IsInitialising = false;
                await SetFailureStatusAsync(SweetSpotResult.UnableToGetProductStatus);
                return;
            }

            // Compares the session's left and right values; for example Left 1.2 and Right 2.5
            // gives true, and equal values give false.
            IsCloserToLeftProduct = sweetSpot.Left < sweetSpot.Right;
        }
        catch (OperationCanceledException)
        {
            // Cancellation is shown as a product-status failure without analytics, since
            // isFailureFromCalibration stays false; other exceptions propagate after the finally
            // block.
            await SetFailureStatusAsync(SweetSpotResult.UnableToGetProductStatus);
        }
        finally
        {
            IsInitialising = false;
        }
    }

    private bool CanCalibrateSound() => !IsInitialising && !IsCalibrating;

    /// <summary>
    /// The disable command needs everything the calibrate command needs plus a Successful
    /// calibration.
    /// </summary>
    private bool CanDisableCalibrationSound() => CanCalibrateSound() && IsCalibrated; 

    /// <summary>
    /// Resets status first, which sets NotCalibrated and so disables the reset command, then sets
    /// IsCalibrating to block both buttons until the manager replies.
    /// </summary>
    private async Task CalibrateSoundAsync()
    {
        HapticFeedback.Perform(HapticFeedbackType.Click);

        await ResetStatusAsync();
        IsCalibrating = true;

        try
        {
            var (result, sweetSpot, limits) = await _sweetSpotManager.BringSoundToMeAsync(Product);
            // Runs after the manager returns with either outcome, but not when the call throws.
            StartCalibratingAnimationCallback();

            if (result == SweetSpotResult.Successful)
            {
               await SetSuccessStatusAsync(sweetSpot);
            }
            else
            {
                // Passes the limits so the mapper can describe range failures, and the returned
                // sweet spot for analytics.
                await SetFailureStatusAsync(result, limits, isFailureFromCalibration: true, sweetSpot: sweetSpot);
            }
        }
        catch (OperationCanceledException)
        {
            // No sweet spot is available here, so analytics receive SweetSpot.Error.
            await SetFailureStatusAsync(SweetSpotResult.UnableToGetProductStatus, isFailureFromCalibration: true);
        }
        finally
        {
            IsCalibrating = false;
        }
    }

    private async Task DisableCalibrationAsync()
    {
        HapticFeedback.Perform(HapticFeedbackType.Click);

        // This blocks both buttons during the reset. The finally block clears IsCalibrating even
        // if the manager throws.
        IsCalibrating = true;

        try
        {
            // Success returns the view to NotCalibrated and reports a reset with
            // SweetSpot.Default; a failed result marks the state Failed with the disable error.
            // Exceptions are not caught here.
            var result = await _sweetSpotManager.ResetBringSoundToMeAsync(Product);
            if (result == SweetSpotResult.Successful)
            {
                await ResetStatusAsync();
                SendAnalyticsForTriggerCalibration(SweetSpot.Default, isSuccessful: true, isReset: true);
            }
            else
            {
                await SetFailureStatusAsync(SweetSpotResult.SweetSpotDisableError, isFailureFromDisableCalibration: true);
            }
        }
        finally
        {
            IsCalibrating = false;
        }
    }

    private async Task SetSuccessStatusAsync(SweetSpot sweetSpot)
    {
        // The state is set before animating so UpdateViewBasedOnCalibrationState picks the tick
        // animation; analytics wait until the animation callback completes.
        SweeSpotCalibrationState = SweetSpotCalibrationState.Successful;
        StatusTitleViewModel.Text = FeatureResources.GeneralSuccess;
        StatusDescriptionViewModel.Text = FeatureResources.FlexibleSweetSpotExperienceSuccessDescription;

        await AnimateStatusChangeAsync();
        
        SendAnalyticsForTriggerCalibration(sweetSpot, isSuccessful: true);
    }

    /// <summary>
    /// Marks the state Failed and fills the labels from the mapper; only calibration and disable
    /// failures are reported to analytics, not initialisation failures.
    /// </summary>
    private async Task SetFailureStatusAsync(
        SweetSpotResult errorType,
        SweetSpotLimits limits = null,
        bool isFailureFromCalibration = false,
        bool isFailureFromDisableCalibration = false,
        SweetSpot sweetSpot = null!)
    {
        SweeSpotCalibrationState = SweetSpotCalibrationState.Failed;

        var (title, description) = SweetSpotResultMapper.GetFailureTitleAndDescription(errorType, limits);

        StatusTitleViewModel.Text = title;
        StatusDescriptionViewModel.Text = description;

        await AnimateStatusChangeAsync();

        if (isFailureFromCalibration || isFailureFromDisableCalibration)
        {
            var safeSweetSpot = sweetSpot ?? SweetSpot.Error;
            bool isSuccessful = false;
            // Example shape: "SweetSpotDisableError => title: description", combining the enum
            // name with the mapped texts.
            string errorDescription = $"{errorType} => {title}: {description}";
            // isFailureFromDisableCalibration fills the isReset slot, so failed resets are
            // reported as resets.
            SendAnalyticsForTriggerCalibration(safeSweetSpot, isSuccessful, isFailureFromDisableCalibration, errorDescription);
        }
    }

    /// <summary>
    /// Only commands implementing IRelayCommand are notified; the AsyncRelayCommand instances built
    /// in the constructor qualify.
    /// </summary>
    private void UpdateCalibrationButtonsCanExecute()
    {
        (CalibrateButtonViewModel.Command as IRelayCommand)?.NotifyCanExecuteChanged();
        (DisableCalibrationButtonViewModel.Command as IRelayCommand)?.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Shows the calibration animation again, returns the state to NotCalibrated (no status
    /// animation, default button text), then clears both animations through the view callbacks.
    /// </summary>
    private async Task ResetStatusAsync()
    {
        ShowCalibrationAnimation = true;
        SweeSpotCalibrationState = SweetSpotCalibrationState.NotCalibrated;
        UpdateViewBasedOnCalibrationState();
        ResetCalibratingAnimationCallback();
        await ResetStatusAnimationCallbackAsync();
    }

    /// <summary>
    /// The view is updated before the animation starts, and the calibration animation hides only
    /// after the status animation callback finishes.
    /// </summary>
    private async Task AnimateStatusChangeAsync()
    {
        UpdateViewBasedOnCalibrationState();

        await StartStatusAnimationCallbackAsync();
        ShowCalibrationAnimation = false;
    }

    /// <summary>
    /// Successful and Failed choose their own animation and button text; NotCalibrated and any
    /// other value fall to the default branch.
    /// </summary>
    private void UpdateViewBasedOnCalibrationState()
    {
        switch (SweeSpotCalibrationState)
        {
            case SweetSpotCalibrationState.Successful:
                SweetSpotStatusAnimationType = LottieAnimationTypes.FlexibleSweetSpotExperienceCalibrateTick;
                CalibrateButtonViewModel.Text = FeatureResources.FlexibleSweetSpotExperienceCalibrate;
                break;
            case SweetSpotCalibrationState.Failed:
                SweetSpotStatusAnimationType = LottieAnimationTypes.FlexibleSweetSpotExperienceCalibrateTryAgain;
                CalibrateButtonViewModel.Text = FeatureResources.GeneralTryAgain;
                break;
            default:
                SweetSpotStatusAnimationType = LottieAnimationTypes.None;
                CalibrateButtonViewModel.Text = FeatureResources.FlexibleSweetSpotExperienceCalibrate;
                break;
        }
    }

    private void SendAnalyticsForPressFeatureButton() =>
        _messenger.Publish(new FlexibleSweetSpotPressFeatureButtonAnalyticsMessage(Product));

    /// <summary>
    /// Publishes the sweet spot's left and right values with the playback state; errorDescription
    /// stays empty for successful calibrations and resets.
    /// </summary>
    private void SendAnalyticsForTriggerCalibration(SweetSpot sweetSpot, bool isSuccessful, bool isReset = false, string errorDescription = "")
    {
        bool isCurrentlyPlaying = IsCurrentlyPlaying();
        _messenger.Publish(new FlexibleSweetSpotTriggerCalibrationAnalyticsMessage(Product, isReset, sweetSpot.Left, sweetSpot.Right, isCurrentlyPlaying, isSuccessful, errorDescription));
    }

    private bool IsCurrentlyPlaying()
    {
        // A product without NewPlayback yields null here, which matches neither playing state, so
        // it counts as not playing.
        var newPlaybackState = Product.NewPlayback?.PlaybackStateBehavior.Value;
        return newPlaybackState == PlaybackState.PlayingWithDevice || newPlaybackState == PlaybackState.PlayingWithoutDevice;
    }

    #endregion
}
