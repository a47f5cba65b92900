/*
 * Drives the room-compensation step of product setup: it checks the audio source and microphones,
 * optionally opens curtains, runs the measurement, and turns each process state into page texts,
 * button labels or an error dialog. The CurrentState setter is the hub: every assignment refreshes
 * texts and buttons through ChangeTextAndButtonStates, and any state that method does not list
 * opens an error dialog. For a linked speaker pair, the primary speaker's manager is measured
 * first and then each secondary in order. Manager events, the footer and navigation buttons, and
 * the error-dialog callbacks all feed back into the same state machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Curtain;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Core.Models.Product.SpeakerLink;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.ProductSetup.Sound;

public class RoomCompensationViewModel : ContentArchetypeBaseModel
{
    /// <summary>
    /// Delay in milliseconds before the first microphone check only; rechecks after an error skip
    /// it.
    /// </summary>
    private const int ApproxTransitionDurationInMs = 500;
    private const int DottingAnimationCycleDurationInMs = 300;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("RoomCompensationViewModel");
    private readonly IDialogService _dialogService;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IDialogManager _dialogManager;
    private readonly RoomCompensationErrorMessageFactory _errorMessageFactory;
    /// <summary>
    /// One source for the whole page lifetime, cancelled when the page is finalized; after that,
    /// running measurements see a cancelled token and SendRoomCompensationError returns without
    /// showing a dialog.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Computed once from the product type capabilities; false when the type or its capabilities
    /// are null.
    /// </summary>
    private readonly bool _isMozartProduct;
    /// <summary>
    /// Starts true; initialization sets it false for stereo-pair-capable products whose speaker
    /// role is unknown or not Primary.
    /// </summary>
    private bool _isIndependent = true;

    /// <summary>
    /// Starts as the opened product's own manager; in a linked setup it is replaced by the primary
    /// speaker's manager, so measuring and enabled-state queries go to the primary.
    /// </summary>
    private IProductRoomCompensationManager _roomCompensationManager;
    private ProductType _productType;

    private FormattedText _bodyText;
    private FormattedText _infoText;
    private string _primaryButtonContent;
    private string _secondaryButtonContent;
    private RoomCompensationTextPicker _roomCompensationTextPicker;
    private RoomCompensationProcessState _currentState;
    private RoomCompensationPlacement? _placement;
    private string _displayName;
    /// <summary>
    /// Set by FinishRoomCompensationAsync; it makes the microphone check fall back to
    /// VisualizeWithoutCorrection instead of Start, and lets a microphone recheck rerun the
    /// measurement.
    /// </summary>
    private bool _hasRunRoomComp;
    private bool _isFromSettings;
    /// <summary>
    /// Set true whenever the state reaches VisualizeEndResult; read during initialization to choose
    /// between showing the current curve and starting over.
    /// </summary>
    private bool _isRCEnabled;
    private IProduct _product;
    /// <summary>
    /// Limits the PowerLink/S/PDIF source error to one appearance until CheckPowerLinkAndRetry
    /// clears it.
    /// </summary>
    private bool _hasSeenActiveSourceError;
    private NavigationItem _navigationItem;
    private IProduct _primarySpeaker;
    private Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;
    /// <summary>
    /// True when the primary was playing at initialization and there are secondaries; playback is
    /// then paused before each run and resumed in FinishRoomCompensationAsync.
    /// </summary>
    private bool _shouldPauseAndContinue;

    /// <summary>
    /// Speakers measured after the primary, in list order; each one's StateChanged event is also
    /// routed to OnStateChanged.
    /// </summary>
    private List<IProduct> _secondarySpeakers = [];
    private List<IProduct> _productsWithClosedCurtains = [];

    /// <summary>
    /// Reads the product from SetupConductor.Parameters; if it is null the manager is null too. The
    /// primary button is created with empty text, and the right navigation item, labelled Skip,
    /// runs SecondaryAction.
    /// </summary>
    public RoomCompensationViewModel(IDialogService dialogService, ITinyMessengerHub tinyMessengerHub, IDialogManager dialogManager, Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager)
    {
        PageTitle = FeatureResources.PageTitleRoomCompensation;
        _dialogService = dialogService;
        _tinyMessengerHub = tinyMessengerHub;
        _speakerLinkGroupManager = speakerLinkGroupManager;
        _errorMessageFactory = new RoomCompensationErrorMessageFactory();
        _product = SetupConductor.Parameters?.Product;
        _productType = ProductTypeFactory.GetByProductInfo(SetupConductor.Parameters?.Product?.ProductInfo);
        _isMozartProduct = _productType?.Capabilities?.TypeCapabilities.SupportsMozart ?? false;
        _roomCompensationManager = _product?.RoomCompensation;
        _cancellationTokenSource = new CancellationTokenSource();

        FooterViewModel.UsePrimaryButton(string.Empty, new RelayCommand(PrimaryAction));
        _navigationItem = new NavigationItem(FeatureResources.GeneralSkip, new RelayCommand(SecondaryAction));
        RightNavigationItems = [_navigationItem];
        _dialogManager = dialogManager;
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Close;

    public bool SupportsHearingWithoutRoomCompensation => _isMozartProduct;

    public Action OnCurrentStateChanged { get; set; }

    /// <summary>
    /// StartAndWaitForSweepAnimationAsync keeps the Sweeping state for this many seconds before
    /// switching to Sweeped.
    /// </summary>
    public double SweepDurationInSec => 3d;

    public ProductInfo ProductInfo => SetupConductor.Parameters?.ProductInfo;

    public bool ShowStereo => SetupConductor.Parameters?.SecondProduct != null;

    public string ListeningText => FeatureResources.Listening;

    public FormattedText BodyText
    {
        get => _bodyText;
        set => Set(ref _bodyText, value);
    }

    public FormattedText InfoText
    {
        get => _infoText;
        set => Set(ref _infoText, value);
    }

    /// <summary>
    /// A null or empty value is ignored, so the previous label stays when a text block has no
    /// primary button text; a non-empty value is also copied to the footer button.
    /// </summary>
    public string PrimaryButtonContent
    {
        get => _primaryButtonContent;
        set
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            Set(ref _primaryButtonContent, value);
            FooterViewModel.Primary.Text = value;
        }
    }

    /// <summary>
    /// Unlike the primary label, null or empty values are accepted and passed straight to the
    /// navigation item title.
    /// </summary>
    public string SecondaryButtonContent
    {
        get => _secondaryButtonContent;
        set
        {
            Set(ref _secondaryButtonContent, value);
            _navigationItem.Title = value;
        }
    }

    public bool IsIndependent
    {
        get => _isIndependent;
        set => Set(ref _isIndependent, value);
    }

    /// <summary>
    /// The steps after Set run even when the value is unchanged, so assigning the same state again
    /// refreshes texts and can show an error dialog again. VisualizeEndResult also marks
    /// compensation as enabled before the texts are refreshed.
    /// </summary>
    public RoomCompensationProcessState CurrentState
    {
        get => _currentState;
        set
        {
            Set(ref _currentState, value);
            if (_currentState == RoomCompensationProcessState.VisualizeEndResult)
            {
                _isRCEnabled = true;
            }

            ChangeTextAndButtonStates(value);
            RaisePropertyChanged(nameof(CenterInfoText));
            OnCurrentStateChanged?.Invoke();
        }
    }

    /// <summary>
    /// Info text is centered only during the two sweep states.
    /// </summary>
    public bool CenterInfoText => CurrentState switch
    {
        RoomCompensationProcessState.Sweeping => true,
        RoomCompensationProcessState.Sweeped => true,
        _ => false,
    };

    /// <summary>
    /// Button presses are ignored while sweeping, checking or opening curtains, or querying status;
    /// every other state, including error states, lets them through.
    /// </summary>
    private bool CanFireButtonCommands => CurrentState is not RoomCompensationProcessState.Sweeping and not RoomCompensationProcessState.CheckingForClosedCurtains and not RoomCompensationProcessState.OpeningCurtains and not RoomCompensationProcessState.QueryRCStatus;

    /// <summary>
    /// The text picker is built before any state is assigned, because ChangeTextAndButtonStates
    /// falls back to empty texts while it is null. The source check runs first and can already
    /// raise CheckSourceFailed.
    /// </summary>
    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _displayName = _productType?.DisplayName;
        _isFromSettings = SetupConductor.Parameters?.StartType == SetupStartType.FromSettings;
        _placement = ProductInfo?.Placement;
        _roomCompensationTextPicker = new RoomCompensationTextPicker(_productType, _isFromSettings, _displayName);

        await CheckIfProductIsInPowerlinkAsync();

        Unfinished.DualSetup.TODO("This is a mess and needs to be refactored BOAPP-1681");
        // The linked-speaker path is taken when a second product was passed in, or when a
        // stereo-pair-capable product is opened from settings.
        if (SetupConductor.Parameters.SecondProduct is not null || (_product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair && _isFromSettings))
        {
            var speakerLinkGroupManager = _speakerLinkGroupManager.Value;
            _primarySpeaker = DeterminePrimarySpeaker(_isFromSettings, speakerLinkGroupManager);
            _roomCompensationManager = _primarySpeaker.RoomCompensation;
            var productIsPrimary = _product.Equals(_primarySpeaker);

            _logger.Info($"Primary speaker is: {_primarySpeaker.FriendlyName}");
            _logger.Info($"Current speaker is primary speaker: {productIsPrimary}");

            // Example: setup started on speaker B, whose pair group makes speaker A primary, with
            // A as the second product. B is not primary, so the list starts as [B]; the
            // second-product branch then finds B already present, giving secondaries [B] and A's
            // manager as the measuring manager.
            if (_isFromSettings || productIsPrimary)
            {
                _secondarySpeakers = await speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_primarySpeaker);
            }
            else
            {
                _secondarySpeakers.Add(_product);
            }

            var secondProduct = SetupConductor.Parameters.SecondProduct;

            if (secondProduct is not null)
            {
                if (productIsPrimary)
                {
                    _secondarySpeakers.Add(secondProduct);
                }
                else if (!_secondarySpeakers.Contains(_product))
                {
                    _secondarySpeakers.Add(_product);
                }
            }

            foreach (var secondarySpeaker in _secondarySpeakers)
            {
                _logger.Info($"Secondary speaker is: {secondarySpeaker.FriendlyName}");
                // These subscriptions are removed in OnDerivedUnloadAsync.
                secondarySpeaker.RoomCompensation.StateChanged += OnStateChanged;
            }

            if (_secondarySpeakers.Any())
            {
                // Captured only here, so the play state at page start decides pausing and resuming
                // for every later run.
                _shouldPauseAndContinue = _primarySpeaker.IsPlaying;
                _logger.Info($"Speakers is playing audio: {_primarySpeaker.IsPlaying}.");
            }
        }

        if (_product.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair)
        {
            var role = await _product.SpeakerLink.GetSpeakerRoleAsync();

            // A role that cannot be read counts the same as a non-primary role.
            if (role is null || role.Role != SpeakerLinkRole.Primary)
            {
                IsIndependent = false;
            }
        }

        _isRCEnabled = await _roomCompensationManager.IsRoomCompensationEnabledAsync();

        // Opened from settings with compensation already on shows the existing curve; otherwise
        // the page resets to Start and checks the microphones.
        if (_isFromSettings && _isRCEnabled)
        {
            CurrentState = RoomCompensationProcessState.DisplayCorrectionCurve;
        }
        else
        {
            await PrepareForRoomCompensationAsync();
        }
    }

    /// <summary>
    /// Subscribes whichever manager the field holds at load time; unload removes the handler from
    /// the same field.
    /// </summary>
    protected override Task OnDerivedLoadAsync()
    {
        _roomCompensationManager.StateChanged += OnStateChanged;

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _roomCompensationManager.StateChanged -= OnStateChanged;

        foreach (var secondarySpeaker in _secondarySpeakers)
        {
            secondarySpeaker.RoomCompensation.StateChanged -= OnStateChanged;
        }

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Cancelling stops measurements still running and suppresses later error dialogs.
    /// </summary>
    protected override Task OnPageFinalizedAsync()
    {
        _cancellationTokenSource.Cancel();

        return base.OnPageFinalizedAsync();
    }

    /// <summary>
    /// The primary manager and every secondary share this handler. Ready moves to QueryRCStatus;
    /// Running starts the sweep animation without awaiting it, so the handler returns at once.
    /// Other states are ignored here, because results arrive through the value returned by
    /// RunRoomCompensationAsync.
    /// </summary>
    private void OnStateChanged(object sender, RoomCompensationInfo info)
    {
        switch (info.State)
        {
            case RoomCompensationState.Ready:
                {
                    CurrentState = RoomCompensationProcessState.QueryRCStatus;
                    break;
                }

            case RoomCompensationState.Running:
                BackgroundTask.RunNonBlocking(StartAndWaitForSweepAnimationAsync(), ex =>
                {
                    _logger.Warn(ex, "Failed starting sweep");
                });
                break;
        }
    }

    private async Task PrepareForRoomCompensationAsync()
    {
        CurrentState = RoomCompensationProcessState.Start;
        await DetermingMicrophoneStatusAsync(true);
    }

    /// <summary>
    /// Start, result and status states take texts from the picker, and only Start keeps the generic
    /// page title. The correction-curve state offers a rerun as its secondary label. Sweep and
    /// curtain states keep the current texts. Every other state, such as MicrophoneOff or
    /// CheckSourceFailed, is treated as an error and opens a dialog.
    /// </summary>
    private void ChangeTextAndButtonStates(RoomCompensationProcessState state)
    {
        switch (state)
        {
            case RoomCompensationProcessState.Start:
            case RoomCompensationProcessState.VisualizeEndResult:
            case RoomCompensationProcessState.VisualizeWithoutCorrection:
            case RoomCompensationProcessState.QueryRCStatus:
                {
                    var texts = _roomCompensationTextPicker?.GetTextBlock(state) ?? new RoomCompensationTexts();
                    PageTitle = state == RoomCompensationProcessState.Start ? FeatureResources.PageTitleRoomCompensation : texts.MeasuringText;
                    BodyText = new FormattedText(texts.Body).ConvertBoldTagsToSpan();
                    InfoText = new FormattedText(texts.Info).ConvertBoldTagsToSpan();
                    PrimaryButtonContent = texts.PrimaryButton;
                    SecondaryButtonContent = texts.SecondaryButton;
                    return;
                }

            case RoomCompensationProcessState.DisplayCorrectionCurve:
                {
                    var texts = _roomCompensationTextPicker?.GetTextBlock(state) ?? new RoomCompensationTexts();
                    PageTitle = texts.MeasuringText;
                    BodyText = new FormattedText(texts.Body).ConvertBoldTagsToSpan();
                    InfoText = new FormattedText(texts.Info).ConvertBoldTagsToSpan();
                    PrimaryButtonContent = texts.PrimaryButton;
                    SecondaryButtonContent = FeatureResources.RoomCompensationReRunButton;
                    return;
                }

            case RoomCompensationProcessState.Sweeping:
            case RoomCompensationProcessState.Sweeped:
            case RoomCompensationProcessState.CheckingForClosedCurtains:
            case RoomCompensationProcessState.OpeningCurtains:
                break;

            default:
                SendRoomCompensationError(state);
                break;
        }
    }

    /// <summary>
    /// Acts only in three states: after a successful result it moves on with the placement, at
    /// Start it runs the measurement, and on the correction curve it turns compensation off. Any
    /// other state does nothing.
    /// </summary>
    private async void PrimaryAction()
    {
        if (!CanFireButtonCommands)
        {
            return;
        }

        var supportsRcPlacement = _productType?.Capabilities.SetupCapabilities.SupportsRoomCompensationPlacement ?? false;

        switch (CurrentState)
        {
            case RoomCompensationProcessState.VisualizeEndResult:
                await ProceedToNextComponentAsync(supportsRcPlacement);
                break;

            case RoomCompensationProcessState.Start:
                await RunRoomCompensationAsync();
                break;

            case RoomCompensationProcessState.DisplayCorrectionCurve:
                await TurnOffAsync();
                break;
        }
    }

    /// <summary>
    /// The primary is disabled first and its enabled flag re-read, and the page returns to Start
    /// before the secondaries are disabled; secondaries without a manager are skipped.
    /// </summary>
    private async Task TurnOffAsync()
    {
        if (_roomCompensationManager is not null)
        {
            await _roomCompensationManager.SetRoomCompensationEnabledAsync(false);
            _isRCEnabled = await _roomCompensationManager.IsRoomCompensationEnabledAsync();
            CurrentState = RoomCompensationProcessState.Start;

            var managers = _secondarySpeakers.Select(secondarySpeaker => secondarySpeaker.RoomCompensation)
                                             .Where(manager => manager is not null);

            foreach (var manager in managers)
            {
                await manager.SetRoomCompensationEnabledAsync(false);
            }
        }
    }

    /// <summary>
    /// Also reached from the Skip button of error dialogs. On a successful result, only non-Mozart
    /// products turn compensation off here; Mozart products fall through to the skip branch and
    /// move on.
    /// </summary>
    private async void SecondaryAction()
    {
        if (!CanFireButtonCommands)
        {
            return;
        }

        if (CurrentState == RoomCompensationProcessState.DisplayCorrectionCurve)
        {
            await RunRoomCompensationAsync();
        }
        else if (CurrentState == RoomCompensationProcessState.VisualizeEndResult && !_isMozartProduct)
        {
            await TurnOffAsync();
        }
        else
        {
            // The setter runs ChangeTextAndButtonStates as well, so the Start texts are applied
            // twice.
            ChangeTextAndButtonStates(RoomCompensationProcessState.Start);
            CurrentState = RoomCompensationProcessState.Start;
            var supportsRcPlacement = _productType?.Capabilities.SetupCapabilities.SupportsRoomCompensationPlacement ?? false;
            await ProceedToNextComponentAsync(supportsRcPlacement);
        }
    }

    /// <summary>
    /// Example: the primary returns VisualizeEndResult, the first secondary returns TooMuchNoise,
    /// the loop stops and the page finishes in TooMuchNoise, which opens the noise dialog. With no
    /// secondaries the primary's result is used directly. Returns early, before pausing playback,
    /// when the source check raises its error.
    /// </summary>
    private async Task RunRoomCompensationAsync()
    {
        if (await CheckIfProductIsInPowerlinkAsync())
        {
            return;
        }

        if (_shouldPauseAndContinue)
        {
            _primarySpeaker?.Playback.Pause();
        }

        if (_product.ProductType.Capabilities.SetupCapabilities.SupportsCurtainControl)
        {
            // QueryRCStatus blocks the buttons while curtains are inspected and opened.
            CurrentState = RoomCompensationProcessState.QueryRCStatus;

            await RegisterAllClosedCurtainsAsync();
            if (_productsWithClosedCurtains.Any())
            {
                await OpenCurtainsAsync();
            }
        }

        var finishState = await _roomCompensationManager.RunRoomCompensationAsync(_cancellationTokenSource.Token);
        if (finishState != RoomCompensationProcessState.VisualizeEndResult)
        {
            await FinishRoomCompensationAsync(finishState);
        }
        else
        {
            foreach (var secondarySpeaker in _secondarySpeakers)
            {
                _logger.Info($"Running room compensation for secondary speaker: {secondarySpeaker}");
                finishState = await secondarySpeaker.RoomCompensation.RunRoomCompensationAsync(_cancellationTokenSource.Token);

                if (finishState != RoomCompensationProcessState.VisualizeEndResult)
                {
                    break;
                }
            }

            await FinishRoomCompensationAsync(finishState);
        }
    }

    /// <summary>
    /// Applies only to Mozart products: returns true and sets CheckSourceFailed, which opens the
    /// dialog through the setter, when the active source is PowerLink or S/PDIF, the product is
    /// playing, and this error has not been shown yet. Once shown, later calls return false so a
    /// retry can proceed.
    /// </summary>
    private async Task<bool> CheckIfProductIsInPowerlinkAsync()
    {
        if (_isMozartProduct)
        {
            var source = await _product.Sources.GetActiveSourceAsync();

            if ((source?.SourceType is SourceType.PowerLink or SourceType.SpdifIn)
                && _product.IsPlaying
                && !_hasSeenActiveSourceError)
            {
                CurrentState = RoomCompensationProcessState.CheckSourceFailed;
                _hasSeenActiveSourceError = true;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// For Mozart products the placement is refreshed before the final state is set, so moving on
    /// from the result passes the measured placement. Playback resumes after the state change.
    /// </summary>
    private async Task FinishRoomCompensationAsync(RoomCompensationProcessState state)
    {
        if (_isMozartProduct)
        {
            _placement = await _roomCompensationManager.GetMozartPlacementAsync();
        }

        _hasRunRoomComp = true;
        CurrentState = state;

        if (_shouldPauseAndContinue)
        {
            _primarySpeaker?.Playback.Play();
        }
    }

    /// <summary>
    /// Each speaker is powered on before its curtain position is read; a null status or an Opened
    /// curtain is not recorded. Without a primary speaker nothing is checked. An exception stops
    /// the scan but keeps speakers already listed, and the run continues.
    /// </summary>
    private async Task RegisterAllClosedCurtainsAsync()
    {
        try
        {
            if (_primarySpeaker is null)
            {
                return;
            }

            await _primarySpeaker.Power.ActivateSpeakerAsync();
            var curtainStatus = await _primarySpeaker.CurtainControl.GetCurtainPositionAsync();

            if (curtainStatus is not null && curtainStatus.Position != CurtainPosition.Opened)
            {
                _productsWithClosedCurtains.Add(_primarySpeaker);
            }

            foreach (var secondarySpeaker in _secondarySpeakers)
            {
                await secondarySpeaker.Power.ActivateSpeakerAsync();
                var secondaryCurtainStatus = await secondarySpeaker.CurtainControl.GetCurtainPositionAsync();

                if (secondaryCurtainStatus is not null && secondaryCurtainStatus.Position != CurtainPosition.Opened)
                {
                    _productsWithClosedCurtains.Add(secondarySpeaker);
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Warn("Unable to change curtains position " + ex.Message);
        }
    }

    /// <summary>
    /// Waits a fixed 7 seconds after all open commands before returning; exceptions from the open
    /// calls reach RunRoomCompensationAsync.
    /// </summary>
    private async Task OpenCurtainsAsync()
    {
        foreach (var item in _productsWithClosedCurtains)
        {
            await item.CurtainControl.SetCurtainPositionAsync(CurtainPosition.Opened);
        }

        await Task.Delay(7000);
    }

    /// <summary>
    /// Started without being awaited from OnStateChanged, so each Running event starts its own
    /// timer.
    /// </summary>
    private async Task StartAndWaitForSweepAnimationAsync()
    {
        // Start sweep visual state
        CurrentState = RoomCompensationProcessState.Sweeping;

        // Wait for the sweep
        await Task.Delay(TimeSpan.FromSeconds(SweepDurationInSec));
        CurrentState = RoomCompensationProcessState.Sweeped;
    }

    /// <summary>
    /// The fallback state is set before the microphones are queried, so its texts show first;
    /// MicrophoneOff then overrides it and opens the microphone dialog through the setter.
    /// </summary>
    private async Task DetermingMicrophoneStatusAsync(bool determiningTheFirstTime)
    {
        IsPageLoading = true;
        if (determiningTheFirstTime)
        {
            await Task.Delay(ApproxTransitionDurationInMs);
        }

        CurrentState = _hasRunRoomComp ? RoomCompensationProcessState.VisualizeWithoutCorrection : RoomCompensationProcessState.Start;
        var microphoneInfo = await _roomCompensationManager.GetMicrophoneInfoAsync();

        if (microphoneInfo.AnyMicrophonesOff)
        {
            CurrentState = RoomCompensationProcessState.MicrophoneOff;
            _logger.Warn($"Microphone off, software state: {microphoneInfo.SoftwareMicrophone}, hardware state: {microphoneInfo.HardwareMicrophone}");
        }

        IsPageLoading = false;
    }

    /// <summary>
    /// goToChangePlacement comes from the product's placement capability; the placement is the one
    /// read at initialization or refreshed after a Mozart run.
    /// </summary>
    private async Task ProceedToNextComponentAsync(bool goToChangePlacement)
    {
        var parameter = new RoomCompensationParameter
        {
            GoToChangePlacement = goToChangePlacement,
            Placement = _placement,
        };

        await SetupConductor.NextComponentAsync(parameter);
    }

    /// <summary>
    /// Maps each error state to a dialog from the factory. Most retry buttons rerun the
    /// measurement, the microphone error rechecks the microphones, and the source error rechecks
    /// the source or closes. Skip goes through SecondaryAction, which is allowed because error
    /// states do not block buttons.
    /// </summary>
    private void SendRoomCompensationError(RoomCompensationProcessState state)
    {
        if (_cancellationTokenSource.IsCancellationRequested)
        {
            return;
        }

        ErrorMessageBlock message = null;
        switch (state)
        {
            case RoomCompensationProcessState.WrongPlacement:
                message = _errorMessageFactory.MakeWrongPlacementMessage(_displayName, ResetAndRetryAfterError, ErrorSkip);
                break;

            case RoomCompensationProcessState.CheckChargerFailed:
                message = _errorMessageFactory.MakeNotChargingMessage(_displayName, ResetAndRetryAfterError, ErrorSkip);
                break;

            case RoomCompensationProcessState.MicrophoneOff:
                message = _errorMessageFactory.MakeMicrophoneOffErrorMessage(RecheckMichrophoneStatus, ErrorSkip, _isMozartProduct, ProductInfo);
                break;

            case RoomCompensationProcessState.NoSoundDetected:
                message = _errorMessageFactory.MakeErrorMicSignalMissingMessage(ResetAndRetryAfterError, ErrorSkip);
                break;

            case RoomCompensationProcessState.TooMuchNoise:
                message = _errorMessageFactory.MakeTooMuchBackgroundNoizeMessage(ResetAndRetryAfterError, ErrorSkip, _isMozartProduct);
                break;

            case RoomCompensationProcessState.CheckSourceFailed:
                message = _errorMessageFactory.MakePowerlinkMessage(CheckPowerLinkAndRetry, Close);
                break;

            default:
                message = _errorMessageFactory.MakeGenericErrorMessage(_displayName, ResetAndRetryAfterError, ErrorSkip, _isMozartProduct, _productType?.Capabilities.SetupCapabilities.SupportsRoomCompensationPlacement ?? false);
                break;
        }

        _dialogManager.DisplayErrorView(new ErrorMessageModel().FromMessageBlock(message));
    }

    private void ErrorSkip()
    {
        SecondaryAction();
    }

    /// <summary>
    /// Moves to the next component without a room-compensation parameter.
    /// </summary>
    private async void Close()
    {
        await SetupConductor.NextComponentAsync();
    }

    /// <summary>
    /// Clearing the flag makes the source check run again; if it passes, nothing else runs here.
    /// </summary>
    private async void CheckPowerLinkAndRetry()
    {
        _hasSeenActiveSourceError = false;

        if (await CheckIfProductIsInPowerlinkAsync())
        {
            SendRoomCompensationError(RoomCompensationProcessState.CheckSourceFailed);
        }
    }

    private async void ResetAndRetryAfterError()
    {
        await RunRoomCompensationAsync();
    }

    /// <summary>
    /// Rechecks without the transition delay. The measurement is rerun only when the microphones
    /// are now on and a measurement has already run; before the first run the page simply stays at
    /// Start.
    /// </summary>
    private async void RecheckMichrophoneStatus()
    {
        await DetermingMicrophoneStatusAsync(false);

        if (CurrentState != RoomCompensationProcessState.MicrophoneOff && _hasRunRoomComp)
        {
            ResetAndRetryAfterError();
        }
    }

    /// <summary>
    /// From settings the opened product is taken as primary; otherwise the group manager decides
    /// from the product and the pair group in the setup parameters.
    /// </summary>
    private IProduct DeterminePrimarySpeaker(bool isFromSettings, ISpeakerLinkGroupManager speakerLinkGroupManager)
    {
        if (isFromSettings)
        {
            return _product;
        }

        return speakerLinkGroupManager.DeterminePrimaryProduct(_product, SetupConductor.Parameters?.SpeakerLinkPairGroup);
    }
}
