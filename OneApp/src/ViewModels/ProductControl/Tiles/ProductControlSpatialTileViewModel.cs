/*
 * Runs the spatial audio tile for earbud products: it shows the active mode (off, virtualized
 * stereo or immersive), lets the user switch modes and head tracking, and shows call-specific
 * values during a phone call. OnLoad builds a spatial audio policy and a visibility evaluator for
 * ISyrotecProduct devices, then subscribes to device mode, wear, audio-source and evaluator
 * events; OnUnload removes those subscriptions. Connection, wear and audio-source changes are fed
 * into the evaluator, and its status event decides whether the tile is enabled, shows call values
 * or reads the current mode. A tap toggles between off and the last mode saved for the product's
 * serial, and a long press opens a sheet of mode cells plus a head-tracking switch. Tile
 * animation, Value and IsActive are kept consistent through SetAnimation, and the sheet cells'
 * icons and selection are refreshed when the mode or head tracking changes.
 */
#nullable enable
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Helpers;
using OneApp.Application.Services;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Utilities.HeadTracking;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Gesture;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;
using OneApp.Core.Models.Product.WearDetection;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Tiles;

/// <summary>
/// Title, Value, IsActive, IsEnabled and the animation properties written here are inherited from
/// ProductControlTileViewModel.
/// </summary>
public sealed class ProductControlSpatialTileViewModel : ProductControlTileViewModel
{

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductControlSpatialTileViewModel");
    
    private readonly IStorageService _storageService;
    private readonly INavigationService _navigationService;
    private readonly CoreDeviceInformation _deviceInformation;
    private readonly ITinyMessengerHub _messengerHub;
    private readonly IDialogManager _dialogManager;
    private readonly IFeatureFlagManager _featureFlagManager;

    /// <summary>
    /// Assigned only in OnLoad and only for ISyrotecProduct, so every use goes through the
    /// null-conditional operator.
    /// </summary>
    private SpatialAudioTileVisibilityEvaluator _spatialAudioTileVisibilityEvaluator;
    /// <summary>
    /// Stays null before OnLoad and for products that are not ISyrotecProduct;
    /// ChangeSpatialAudioModeAsync then reports false and callers skip their success steps.
    /// </summary>
    private ISpatialAudioPolicy? _spatialAudioPolicy;
    /// <summary>
    /// Replaced by a new instance on every long press, and that instance is the last cell of
    /// _sheetList, so later updates reach the switch shown in the most recent sheet.
    /// </summary>
    private SelectableSwitchCellViewModel _headTrackingSwitch;
    
    /// <summary>
    /// Shared by OnAudioSourceChanged and the visibility handler so that their tile updates, which
    /// both may call SetHfpSourceValuesIfNeededAsync, run one at a time.
    /// </summary>
    private readonly AsyncLock _asyncLock = new AsyncLock();
    
    /// <summary>
    /// Null until the first long press; UpdateTileAsync and UpdateAnimationsInSheet skip the sheet
    /// while it is null.
    /// </summary>
    private ObservableCollection<SelectableCellViewModel>? _sheetList;
    /// <summary>
    /// Makes the initial audio-source and wear reads run once per connection; OnUnload and
    /// ChangeTileToOffline reset it so the next load or online event repeats them.
    /// </summary>
    private bool _isTileInitialised = false;
    /// <summary>
    /// The tile counts as usable only when this and _rightEarbudInUse are both true.
    /// </summary>
    private bool _leftEarbudInUse = false;
    private bool _rightEarbudInUse = false;
    /// <summary>
    /// Last result of the policy's ShouldEnableAsync; its GeneralHeadTrackingEnabled decides
    /// whether the head-tracking switch is enabled and whether the sheet shows the coming-soon
    /// text.
    /// </summary>
    private SpatialAudioModel? _currentSpatialAudioState;
    
    /// <summary>
    /// These localized labels double as identifiers: they are saved as the remembered mode, set as
    /// each sheet cell's IdentificationObject and assigned to Value, and all mode matching compares
    /// these strings.
    /// </summary>
    private readonly string _off = FeatureResources.GeneralOff;
    private readonly string _on = FeatureResources.GeneralOn;
    private readonly string _virtualStereo = FeatureResources.GeneralVirtualize;
    private readonly string _immersive = FeatureResources.GeneralImmersive;
    private readonly string _headtracking = FeatureResources.GeneralHeadTracking;
    
    /// <summary>
    /// Shown for normal media playback; _hfpTitle replaces it while a call uses the HFP SCO source.
    /// </summary>
    private readonly string _a2dpTitle = FeatureResources.GeneralSpatialAudio;
    private readonly string _hfpTitle = FeatureResources.GeneralSpatialCalls;

    /// <summary>
    /// Services are resolved through ServiceHelper rather than injected; the tile starts with the
    /// off animation and a head-tracking switch that is off.
    /// </summary>
    public ProductControlSpatialTileViewModel(IProduct product, int columns = 1) : base(product, columns)
    {
        _storageService = ServiceHelper.GetService<IStorageService>();
        _navigationService = ServiceHelper.GetService<INavigationService>();
        _deviceInformation = ServiceHelper.GetService<CoreDeviceInformation>();
        _messengerHub = ServiceHelper.GetService<ITinyMessengerHub>();
        _dialogManager = ServiceHelper.GetService<IDialogManager>();
        _featureFlagManager = ServiceHelper.GetService<IFeatureFlagManager>();
        
        Title = _a2dpTitle;
        Animation = LottieAnimationTypes.SpatialAudioOff;
        ActiveAnimation = LottieAnimationTypes.SpatialAudioVirtualiserActiveMode;
        _headTrackingSwitch = new SelectableSwitchCellViewModel(_headtracking, false)
        {
            ToggledCommand = new RelayCommand<bool>(OnHeadTrackingChanged),
        };
    }

    public override void OnLoad()
    {
        // Policy and evaluator are rebuilt on every load, so a reload replaces the ones from the
        // previous load.
        if (Product is ISyrotecProduct syrotec)
        {
            _spatialAudioPolicy = SpatialAudioPolicyFactory.GetPolicy(syrotec, AppManagers.ABToggleManager);
            
            _spatialAudioTileVisibilityEvaluator = new SpatialAudioTileVisibilityEvaluator(_spatialAudioPolicy);
            
            // Removing before adding keeps a repeated OnLoad without an OnUnload from attaching
            // the same handler twice; the same pattern is used for the audio-source event below.
            syrotec.SyrotecSpatialAudio.SpatialAudioModeChanged -= OnSpatialAudioModeChanged;
            syrotec.SyrotecSpatialAudio.SpatialAudioModeChanged += OnSpatialAudioModeChanged;
            syrotec.WearDetection.OnWearChanged -= OnWearChanged;
            syrotec.WearDetection.OnWearChanged += OnWearChanged;
        }
        
        // The evaluator is only assigned above for ISyrotecProduct, so other products skip this
        // subscription.
        _spatialAudioTileVisibilityEvaluator?.VisibilityChangedEvent += SpatialAudioTileVisibilityEvaluatorOnVisibilityChangedEvent;

        // When the product is not yet connected, OnProductChangedToOnline performs these same
        // initial reads later.
        if (Product?.IsConnected is true && !_isTileInitialised)
        {
            // Only an IBaldwinProduct gets its audio source pushed into the evaluator by this
            // read.
            BackgroundTask.RunNonBlocking(UpdateTileBasedOnBluetoothProfileAsync(),disableConcurrentExecution:true);
            BackgroundTask.RunNonBlocking(GetWearDetectionStatusAsync(), ex => _logger.Error(ex, "Error during set wear detection async"));
            _isTileInitialised = true;
        }
        
        // Sent on every load so the evaluator starts from the current connection state.
        _spatialAudioTileVisibilityEvaluator?.SetProductConnection(Product?.IsConnected is true);
        //preload
        if (Product is IProduct product && product.Playback is { } playback)
        {
            // Reads the source once at load so the title fits a call already in progress; the same
            // source is passed to the evaluator.
            BackgroundTask.RunNonBlocking(playback.GetAudioSourceAsync()
                .ContinueWith(async audioSource =>
                {
                    var source = await audioSource;
                    Title = source.AudioSource == AppAudioSource.HfpAudioSourceSco ? _hfpTitle : _a2dpTitle;
                    _spatialAudioTileVisibilityEvaluator?.SetSource(source.AudioSource);
                }),x => _logger.Error(x, "Failed to load audio source"));
        }
        
        Product.Playback.AudioSourceChanged -= OnAudioSourceChanged;
        Product.Playback.AudioSourceChanged += OnAudioSourceChanged;

        
        // Base handling runs after all subscriptions and reads have been started.
        base.OnLoad();
    }

    /// <summary>
    /// Mirrors OnLoad; clearing _isTileInitialised means the next load of a connected product
    /// repeats the initial reads.
    /// </summary>
    public override void OnUnload()
    {
        _spatialAudioTileVisibilityEvaluator?.VisibilityChangedEvent -= SpatialAudioTileVisibilityEvaluatorOnVisibilityChangedEvent;
        Product.Playback.AudioSourceChanged -= OnAudioSourceChanged;
        _isTileInitialised = false;
        if (Product is ISyrotecProduct syrotec)
        {
            syrotec.SyrotecSpatialAudio.SpatialAudioModeChanged -= OnSpatialAudioModeChanged;
            syrotec.WearDetection.OnWearChanged -= OnWearChanged;
        }
        
        base.OnUnload();
    }

    public override void OnTilePressed(Rect? originBounds = null)
    {
        // The key holds the last mode label chosen; only the virtualize and immersive paths save
        // it, and turning off leaves it unchanged. With no saved value the default _off makes the
        // first tap open the options sheet instead of toggling; after immersive was once chosen
        // the stored _immersive makes a tap toggle.
        var result = _storageService.LoadPreference("SpatialAudioResultKey" + Product.ProductInfo.Serial, _off);
        if (result == _off)
        {
            OnTileLongPressed();
            base.OnTilePressed();
            return;
        }
        ToggleSpatialAudioMode();
        base.OnTilePressed();
    }

    /// <summary>
    /// Being async void, any exception is caught and logged here; a disabled tile ignores the long
    /// press.
    /// </summary>
    public override async void OnTileLongPressed()
    {
        try
        {
            if (!IsEnabled)
            {
                return;
            }

            base.OnTileLongPressed();
            // The policy is only set for ISyrotecProduct. Without it the previous
            // _currentSpatialAudioState is kept, which may still be null.
            if (_spatialAudioPolicy != null)
            {
                _currentSpatialAudioState = await _spatialAudioPolicy.ShouldEnableAsync();
            }
            // Each sheet opening gets a fresh switch, enabled only when the tile is not showing
            // the off animation and the policy reports head tracking generally available; for
            // example, with the off animation active the switch is disabled whatever the policy
            // says.
            _headTrackingSwitch = new SelectableSwitchCellViewModel(_headtracking, false)
            {
                ToggledCommand = new RelayCommand<bool>(OnHeadTrackingChanged)
            };
            _headTrackingSwitch.IsEnabled = ActiveAnimation != LottieAnimationTypes.SpatialAudioOff && _currentSpatialAudioState?.GeneralHeadTrackingEnabled == true;
            // Also sets the new switch to the device's head-tracking state without firing its
            // toggled command; false for non-Syrotec products.
            var headTrackingState = await UpdateHeadTrackingStateAsync();
            //Sheet item creation
            CreateOptionsSheet(headTrackingState);
            
            // The last argument is null when head tracking is available, otherwise the coming-soon
            // message formatted with the head-tracking label; the command opens the spatial audio
            // info page.
            var model = new HeroAnimationListSheetModel(
                FeatureResources.GeneralSpatialAudio,
                "",
                "",
                _sheetList,
                ImageType.SingleTileHero,
                new RelayCommand(OpenSpatialAudioInfoPage),
                _currentSpatialAudioState?.GeneralHeadTrackingEnabled == true
                    ? null
                    : FeatureResources.FeatureComingSoon.SafeFormat(_headtracking));
            
            await SheetManager.DisplayHeroAnimationListSheetAsync(model);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to execute tile long press");
        }
    }

    public override void OnProductChangedToOnline()
    {
        // Same one-time reads as in OnLoad, for a product that connects after the tile loaded.
        if (!_isTileInitialised)
        {
            BackgroundTask.RunNonBlocking(UpdateTileBasedOnBluetoothProfileAsync(),disableConcurrentExecution:true);
            BackgroundTask.RunNonBlocking(GetWearDetectionStatusAsync(), ex => _logger.Error(ex, "Error during set wear detection async"));
            _isTileInitialised = true;
        }
        
        _spatialAudioTileVisibilityEvaluator?.SetProductConnection(true);
        base.OnProductChangedToOnline();
    }

    public override void OnProductChangedToOffline()
    {
        _spatialAudioTileVisibilityEvaluator?.SetProductConnection(false);
        base.OnProductChangedToOffline();
    }
    
    /// <summary>
    /// Disables the tile without telling the evaluator about connection, and lets the initial reads
    /// run again on the next online event.
    /// </summary>
    private void ChangeTileToOffline()
    {
        _isTileInitialised = false;
        IsEnabled = false;
    }
    
    /// <summary>
    /// Raised by the device when its spatial mode changes; failures are logged as warnings because
    /// an async void handler cannot pass them on.
    /// </summary>
    private async void OnSpatialAudioModeChanged(object? sender, SpatialAudioMode e)
    {
        try
        {
            await UpdateTileAsync(e);
        }
        catch (Exception exception)
        {
            _logger.Warn(exception, "Exception happened when updating spatial audio tile");
        }
    }

    /// <summary>
    /// Updates only the side reported; a side that is neither Left nor Right leaves both flags
    /// unchanged but still re-evaluates the tile.
    /// </summary>
    private void OnWearChanged(object? sender, WearStatus status)
    {

        switch (status.Side)
        {
            case SideEnum.Left:
                _leftEarbudInUse = status.InUse;
                break;
            case SideEnum.Right:
                _rightEarbudInUse = status.InUse;
                break;
        }

        // Both earbuds worn is treated like coming online, which also reports the product as
        // connected to the evaluator; for example, left in and right out disables the tile and
        // sends false to the evaluator.
        if (_leftEarbudInUse && _rightEarbudInUse)
        {
            OnProductChangedToOnline();
        }
        else
        {
            ChangeTileToOffline();
        }
        _spatialAudioTileVisibilityEvaluator?.SetWearDetectStatus(_leftEarbudInUse && _rightEarbudInUse); 
    }
    
    /// <summary>
    /// Invoked by the head-tracking switch in the sheet; nothing else changes when the device
    /// rejects the new state.
    /// </summary>
    private async void OnHeadTrackingChanged(bool headTrackingEnabled)
    {
        if (Product is ISyrotecProduct syrotec && syrotec.SyrotecSpatialAudio is { } spatial)
        {
            
            if (!await spatial.ChangeHeadTrackingAsync(headTrackingEnabled))
            {
                return;
            }
            
            // Analytics are sent only while spatial audio is not off.
            if (ActiveAnimation != LottieAnimationTypes.SpatialAudioOff)
            {
                _messengerHub.Publish(SpatialAudioAnalyticsMessage.HeadTrackingChanged(Product.ProductInfo, headTrackingEnabled));
            }
            
            // Sheet icons switch between their head-tracking and plain variants to match the new
            // state.
            UpdateAnimationsInSheet(headTrackingEnabled);

        }
    }

    /// <summary>
    /// Called from the visibility handler when the tile is enabled outside a call; without a
    /// Syrotec product or policy the tile falls back to the off animation.
    /// </summary>
    private async Task GetActiveSpatialAudioAsync()
    {
        if (Product is ISyrotecProduct && _spatialAudioPolicy != null)
        {
            _currentSpatialAudioState = await _spatialAudioPolicy.ShouldEnableAsync();
            _headTrackingSwitch.IsEnabled = _currentSpatialAudioState.GeneralHeadTrackingEnabled;
            UpdateAnimationInTile(_currentSpatialAudioState.SpatialMode, _currentSpatialAudioState.CurrentHeadTrackingModeEnabled);
        }
        else
        {
            SetAnimation(false, LottieAnimationTypes.SpatialAudioOff);
        }
    }
    
    /// <summary>
    /// Handles device-reported mode changes: refreshes the tile animation, marks the matching sheet
    /// cell as selected, sets the switch without firing its command, and allows the switch only
    /// when the mode is not Off.
    /// </summary>
    private async Task UpdateTileAsync(SpatialAudioMode spatialMode)
    {
        if (Product is ISyrotecProduct syrotec && syrotec.SyrotecSpatialAudio is { } spatial)
        {
            var headTrackingState = await spatial.GetHeadTrackingAsync();
            var virtualizer = Convert(spatialMode);
            UpdateAnimationInTile(virtualizer, headTrackingState);
            // A cell whose identifier is null or empty compares as false and ends up unselected.
            _sheetList?.ForEach(x => x.IsSelected = CompareSpatialModeToEnum((string)x.IdentificationObject!, spatialMode));
            _headTrackingSwitch.SetSwitchValueSilently(headTrackingState);
            _headTrackingSwitch.IsEnabled = spatialMode != SpatialAudioMode.Off;
        }
    }
    
    /// <summary>
    /// Matches a cell label to a device mode; for example _immersive with
    /// DolbyAudioVirtualizerAtmos gives true, while _immersive with Off gives false.
    /// </summary>
    private bool CompareSpatialModeToEnum(string? spatialModeString, SpatialAudioMode spatialMode)
    {
        if (string.IsNullOrEmpty(spatialModeString))
        {
            return false;
        }

        if (spatialModeString == _off && spatialMode == SpatialAudioMode.Off)
        {
            return true;
        }

        if (spatialModeString == _immersive && spatialMode == SpatialAudioMode.DolbyAudioVirtualizerAtmos)
        {
            return true;
        }
        if (spatialModeString == _virtualStereo && spatialMode == SpatialAudioMode.StereoVirtualizer)
        {
            return true;
        }

        return false;
    }
    
    private async void ToggleSpatialAudioMode()
    {
        try
        {
        // IsActive is flipped before the checks, so the new value picks the branch below and stays
        // flipped even when the product is not a connected ISyrotecProduct.
        IsActive = !IsActive;
         if (Product is ISyrotecProduct syrotec && Product.IsConnected && syrotec.SyrotecSpatialAudio is { } spatial)
        {
            if (IsActive)
            {
                //Handling initial enabling with last used mode
                var serial = Product?.ProductInfo?.Serial;
                // No saved value defaults to virtualized stereo; any saved value other than
                // _virtualStereo selects immersive.
                var mode = _storageService.LoadPreference("SpatialAudioResultKey" + serial,  _virtualStereo);
                var headTrackingState = await spatial.GetHeadTrackingAsync();

                if (_spatialAudioPolicy != null)
                {
                    // The current head-tracking state is handed to the policy before the mode
                    // change is sent.
                    await _spatialAudioPolicy.ChangeDolbyAudioForWearablesAsync(headTrackingState);
                }

                if (mode == _virtualStereo)
                {
                    // These mode methods are async void and not awaited, so the toggle returns
                    // before the device answers; each logs its own failures.
                    TurnOnVirtualiseAsync();
                }
                else
                {
                    TurnOnImmersiveAsync();
                }
            }
            else
            {
                TurnOffAsync();
            }
        }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed to toggle spatial audio mode");
        }
    }
    
    /// <summary>
    /// Turn off spatial audio
    /// </summary>
    private async void TurnOffAsync()
    {
        try
        {
        // The analytics message and UI updates follow only after the mode change reports success.
        if (await ChangeSpatialAudioModeAsync(SpatialAudioMode.Off))
        { 
            _messengerHub.Publish(SpatialAudioAnalyticsMessage.SpatialAudioModeChanged(Product?.ProductInfo, SpatialAudioMode.Off));
            _headTrackingSwitch.IsEnabled = false;
            _headTrackingSwitch.SetSwitchValueSilently(false);
            UpdateAnimationInTile(StereoVirtualizerMode.Off, false);
            UpdateAnimationsInSheet(false);
        }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed to turn off spatial audio");
        }
    }
    
    /// <summary>
    /// Turn on stereo virtualizer
    /// </summary>
    private async void TurnOnVirtualiseAsync()
    {
        try
        {
        // Not awaited, so the mode change starts while the first-time dialog may still be on
        // screen.
        ShowVirtualisePopupIfNeeded();
        if (await ChangeSpatialAudioModeAsync(SpatialAudioMode.StereoVirtualizer))
        {
            // Policy is queried again after the change because head-tracking availability can
            // depend on the new mode.
            _currentSpatialAudioState = await _spatialAudioPolicy.ShouldEnableAsync();
            _messengerHub.Publish(SpatialAudioAnalyticsMessage.SpatialAudioModeChanged(Product?.ProductInfo, SpatialAudioMode.StereoVirtualizer));
            _storageService.SavePreference("SpatialAudioResultKey" + Product?.ProductInfo?.Serial, _virtualStereo);
            _headTrackingSwitch.IsEnabled = _currentSpatialAudioState.GeneralHeadTrackingEnabled;
            var headTrackingState = await UpdateHeadTrackingStateAsync();
            UpdateAnimationInTile(StereoVirtualizerMode.StereoVirtualizer, headTrackingState);
        }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed to turn on stereo virtualizer");
        }
    }
    
    /// <summary>
    /// Turn on dolby virtualizer
    /// </summary>
    private async void TurnOnImmersiveAsync()
    {
        try
        {
        ShowImmersivePopupIfNeeded();
        if (await ChangeSpatialAudioModeAsync(SpatialAudioMode.DolbyAudioVirtualizerAtmos))
        {
            _currentSpatialAudioState = await _spatialAudioPolicy.ShouldEnableAsync();
            _messengerHub.Publish(SpatialAudioAnalyticsMessage.SpatialAudioModeChanged(Product?.ProductInfo, SpatialAudioMode.DolbyAudioVirtualizerAtmos));
            _storageService.SavePreference("SpatialAudioResultKey" + Product?.ProductInfo?.Serial, _immersive);
            _headTrackingSwitch.IsEnabled = _currentSpatialAudioState.GeneralHeadTrackingEnabled;
            var headTrackingState =  await UpdateHeadTrackingStateAsync();
            UpdateAnimationInTile(StereoVirtualizerMode.DolbyAudioVirtualizerAtmos, headTrackingState);
        }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed to turn on dolby virtualizer");
        }
    }
    
    /// <summary>
    /// Without a policy the result is false, so callers skip analytics, saving and UI updates.
    /// </summary>
    private Task<bool> ChangeSpatialAudioModeAsync(SpatialAudioMode mode) =>
        _spatialAudioPolicy != null ? _spatialAudioPolicy.ChangeSpatialAudioModeAsync(mode) : Task.FromResult(false);

    /// <summary>
    /// Reads the device's head-tracking state and sets the switch to it without firing its toggled
    /// command; returns false for non-Syrotec products.
    /// </summary>
    private async Task<bool> UpdateHeadTrackingStateAsync()
    {
        if(Product is ISyrotecProduct syrotec && syrotec.SyrotecSpatialAudio is { } spatial)
        {
            var remember = await spatial.GetHeadTrackingAsync();
            _headTrackingSwitch.SetSwitchValueSilently(remember);
            return remember;
        }
        return false;
    }
    
    private async void OnAudioSourceChanged(object? sender, AppAudioSources e)
    {
       try
       {   
           // The lock is held until the end of the try block, covering both the call values and
           // the evaluator update.
           using var _ = await _asyncLock.LockAsync();

           await SetHfpSourceValuesIfNeededAsync(e.AudioSource);
           _spatialAudioTileVisibilityEvaluator?.SetSource(e.AudioSource);
       }
       catch (Exception exception)
       {
           _logger.Error(exception, "Failed to handler audio source change");
       }
    }

    /// <summary>
    /// During an HFP SCO call on a Syrotec product the tile shows whether spatial audio for calls
    /// is active and is disabled; for example, supported but not enabled gives Value _off and
    /// IsActive false. A null support result (no policy) counts as unsupported.
    /// </summary>
    private async Task SetHfpSourceValuesIfNeededAsync(AppAudioSource audioSource)
    {
        var isSpatialAudioForCallsSupported =
            _spatialAudioPolicy?.IsSpatialAudioForCallsSupported();
        
        if (Product is ISyrotecProduct syrotec && audioSource == AppAudioSource.HfpAudioSourceSco)
        {
            var spatialForCall = await syrotec.SyrotecSpatialAudio.IsSpatialAudioForCallsEnabledAsync();
            var isActive = isSpatialAudioForCallsSupported == true && spatialForCall;
            Value = isActive ?  _on : _off;
            IsEnabled = false;
            IsActive = isActive;
        }

        // Runs for every source, so leaving a call restores the media title; the call title needs
        // both the HFP source and call support.
        Title = audioSource == AppAudioSource.HfpAudioSourceSco &&
                isSpatialAudioForCallsSupported == true
            ? _hfpTitle
            : _a2dpTitle;
    }

    /// <summary>
    /// Both sides are read in turn; either side not worn disables the tile, but both worn does not
    /// re-enable it here. When wear detection is unsupported the evaluator is never given a wear
    /// status.
    /// </summary>
    private async Task GetWearDetectionStatusAsync()
    {
        if (Product?.WearDetection?.IsSupported == true)
        {
            var leftResult = await Product.WearDetection.GetEarbudWearDetectionStatusAsync(SideEnum.Left);
            var rightResult = await Product.WearDetection.GetEarbudWearDetectionStatusAsync(SideEnum.Right);
            _leftEarbudInUse = leftResult.InUse;
            _rightEarbudInUse = rightResult.InUse;
            
            if (!_leftEarbudInUse || !_rightEarbudInUse)
            {
                ChangeTileToOffline();
            }
            _spatialAudioTileVisibilityEvaluator?.SetWearDetectStatus(_rightEarbudInUse && _leftEarbudInUse);
        }
    }

    /// <summary>
    /// Only IBaldwinProduct devices supply an audio source to the evaluator through this method.
    /// </summary>
    private async Task UpdateTileBasedOnBluetoothProfileAsync()
    {
        if (Product is IBaldwinProduct baldwin && baldwin.Playback != null)
        {
            var audioSource = await baldwin.Playback.GetAudioSourceAsync();
            _spatialAudioTileVisibilityEvaluator?.SetSource(audioSource.AudioSource);
        }
    }


    private void UpdateAnimationInTile(StereoVirtualizerMode? spatialMode, bool headTrackingState)
    {
        // Runs on the main thread because it changes bound tile properties; a null mode or
        // non-Syrotec product leaves the tile unchanged.
        UiContext.InvokeOnMainThread(() =>
        {
            if (Product is not ISyrotecProduct || spatialMode == null)
            {
                return;
            }

            switch (spatialMode)
            {
                case StereoVirtualizerMode.Off:
                    SetAnimation(false, LottieAnimationTypes.SpatialAudioOff);
                    break;
                case StereoVirtualizerMode.StereoVirtualizer:
                    // For example, StereoVirtualizer with head tracking on selects the
                    // head-tracking virtualizer animation, and SetAnimation then sets Value to
                    // _virtualStereo.
                    SetAnimation(true, headTrackingState ? LottieAnimationTypes.SpatialAudioVirtualiserActiveModeHt:LottieAnimationTypes.SpatialAudioVirtualiserActiveMode);

                    break;
                case StereoVirtualizerMode.DolbyAudioVirtualizerAtmos:
                    SetAnimation(true, headTrackingState ? LottieAnimationTypes.SpatialAudioImmersiveActiveModeHt:LottieAnimationTypes.SpatialAudioImmersiveActiveMode);
                    break;
                default:
                    SetAnimation(false, LottieAnimationTypes.SpatialAudioOff);
                    break;
            }

        });
    }

    /// <summary>
    /// Only the virtualize and immersive cells change icon; the off cell keeps its icon.
    /// </summary>
    private void UpdateAnimationsInSheet(bool headTrackingEnabled)
    {
        if(_sheetList == null)
        {
            return;
        }
        foreach (var cell in _sheetList.OfType<SelectableAnimationCellViewModel>())
        {
            if (cell.IdentificationObject is string title)
            {
                if (title == _virtualStereo)
                {
                    cell.Icon = headTrackingEnabled
                        ? LottieAnimationTypes.SpatialAudioVirtualiserActiveModeHt
                        : LottieAnimationTypes.SpatialAudioVirtualiserActiveMode;
                }
                else if (title == _immersive)
                {
                    cell.Icon = headTrackingEnabled
                        ? LottieAnimationTypes.SpatialAudioImmersiveActiveModeHt
                        : LottieAnimationTypes.SpatialAudioImmersiveActiveMode;
                }

                // The tile's own animation follows the cell that matches the current Value; for
                // example Value _immersive with head tracking on gives the immersive head-tracking
                // animation.
                if (Value == title)
                {
                    ActiveAnimation = cell.Icon;
                }
            }
        }
    }

    /// <summary>
    /// Value is derived from the animation so the tile text always matches what it shows; any
    /// animation outside the five listed gives _off.
    /// </summary>
    private void SetAnimation(bool isActive, LottieAnimationTypes animation)
    {
       IsActive = isActive;
       ActiveAnimation = animation;
       Value = animation switch
        {
            LottieAnimationTypes.SpatialAudioOff => _off,
            LottieAnimationTypes.SpatialAudioVirtualiserActiveMode => _virtualStereo,
            LottieAnimationTypes.SpatialAudioVirtualiserActiveModeHt => _virtualStereo,
            LottieAnimationTypes.SpatialAudioImmersiveActiveMode => _immersive,
            LottieAnimationTypes.SpatialAudioImmersiveActiveModeHt => _immersive,
            _ => _off
        };
    }

    private void OpenSpatialAudioInfoPage()
    {
        _navigationService.NavigateToSpatialAudioInfoPage();
    }

    private async void ShowVirtualisePopupIfNeeded()
    {
        // The flag key is not tied to a serial, so the dialog appears once across all products
        // while the stored flag remains.
        var showInitial = _storageService.LoadPreference("SpatialAudioVirtualiseInitialisedKey",false);
        if (showInitial == false)
        {
            string details = FeatureResources.SpatialAudioVirtualisePopupTitle;
            
            // The body text is added only when DAX3Enabled is set; otherwise the dialog shows the
            // title text alone.
            if (_deviceInformation.DAX3Enabled)
            {
                details += FeatureResources.SpatialAudioVirtualisePopupBodyText.ReplaceBreakKeywordsWithNewLines();
            }
            var login = new HeroDialogViewModel(FeatureResources.GeneralVirtualizeStereo, details,animation:LottieAnimationTypes.SpatialAudioVirtualiserActiveMode);
            login.SecondaryButtonViewModel.Text = FeatureResources.GeneralLearnMore;
            login.SecondaryButtonViewModel.Command = new RelayCommand(PopupButtonSelectedAsync);

            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(login);

            // Saved after the dialog call returns, so a failure before this point lets the dialog
            // appear again next time.
            _storageService.SavePreference("SpatialAudioVirtualiseInitialisedKey",true);
        }
    }
    
    /// <summary>
    /// The dialog is dismissed before navigating so the info page is not opened beneath it.
    /// </summary>
    private async void PopupButtonSelectedAsync()
    {
        await _dialogManager.DismissAsync();
      
        OpenSpatialAudioInfoPage();
    }

    private async void ShowImmersivePopupIfNeeded()
    {
        var showInitial = _storageService.LoadPreference("SpatialAudioImmersiveInitialisedKey",false);
        if (showInitial == false)
        {
            HeroDialogViewModel model;
            // With DAX3Enabled the dialog explains Dolby Atmos support and uses the primary
            // button; otherwise it explains the lack of support and uses the secondary button.
            // Both lead to the info page.
            if (_deviceInformation.DAX3Enabled)
            {
                model = new HeroDialogViewModel(FeatureResources.GeneralDolbyAtmosSupported,
                    FeatureResources.GeneralDolbyAtmosSupportedPhoneExplanation.ReplaceBreakKeywordsWithNewLines(),animation:LottieAnimationTypes.SpatialAudioImmersiveActiveMode);
                model.PrimaryButtonViewModel.Text = FeatureResources.GeneralSeeHowTo;
                model.PrimaryButtonViewModel.Command = new RelayCommand(PopupButtonSelectedAsync);
            }
            else
            {
                model = new HeroDialogViewModel(FeatureResources.GeneralDolbyAtmosUnsupported,
                    FeatureResources.GeneralDolbyAtmosUnsupportedPhoneExplanation);
                model.SecondaryButtonViewModel.Text = FeatureResources.GeneralLearnMore;
                model.SecondaryButtonViewModel.Command = new RelayCommand(PopupButtonSelectedAsync);
            }
            
            await _dialogManager.DisplayHeroNofiticationAsDialogAsync(model);

            _storageService.SavePreference("SpatialAudioImmersiveInitialisedKey",true);
        }
    }

    /// <summary>
    /// Takes the same lock as OnAudioSourceChanged, then applies the evaluator's status on the main
    /// thread.
    /// </summary>
    private async void SpatialAudioTileVisibilityEvaluatorOnVisibilityChangedEvent(object? sender, SpatialTileStatus tileStatusState)
    {
        try
        {
        using  var _ = await _asyncLock.LockAsync();
        
        await OneApp.Utilities.Threading.UiContext.InvokeOnMainThreadAsync(async () =>
        {
            // A disabled status also resets the animation to off, so the tile never shows an
            // active mode while disabled.
            if (!tileStatusState.IsEnabled)
            {
                IsEnabled = false;
                UpdateAnimationInTile(StereoVirtualizerMode.Off , false);
            }
            else
            {
                // In a call the tile shows call values, which also leaves it disabled; outside a
                // call the current mode is read before the tile is enabled.
                if (tileStatusState.IsInCall)
                {
                    await SetHfpSourceValuesIfNeededAsync(AppAudioSource.HfpAudioSourceSco);   
                }
                else
                {
                    await GetActiveSpatialAudioAsync();
                    IsEnabled = true;
                }
            }
        });
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed to update spatial audio tile visibility");
        }
    }
    
    /// <summary>
    /// Selection of each mode cell comes from the tile's current animation, and each mode icon uses
    /// its head-tracking variant when headTrackingState is true; the label is both cell title and
    /// IdentificationObject.
    /// </summary>
    private void CreateOptionsSheet(bool headTrackingState)
    {
        _sheetList = new ObservableCollection<SelectableCellViewModel>
        {
            new SelectableAnimationCellViewModel(_off,null,command:new RelayCommand(TurnOffAsync),commandParameter:_off,icon:LottieAnimationTypes.SpatialAudioOff){IdentificationObject = _off,IsSelected = ActiveAnimation != null && ActiveAnimation.Value == LottieAnimationTypes.SpatialAudioOff},
            new SelectableAnimationCellViewModel(_virtualStereo, FeatureResources.GeneralStereoContentFor,command: new RelayCommand(TurnOnVirtualiseAsync), commandParameter:_virtualStereo,icon:headTrackingState ? LottieAnimationTypes.SpatialAudioVirtualiserActiveModeHt : LottieAnimationTypes.SpatialAudioVirtualiserActiveMode)
            {
                IdentificationObject = _virtualStereo,
                IsSelected=ActiveAnimation != null && 
                           (ActiveAnimation.Value == LottieAnimationTypes.SpatialAudioVirtualiserActiveMode ||
                            ActiveAnimation.Value == LottieAnimationTypes.SpatialAudioVirtualiserActiveModeHt)
            },
            new SelectableAnimationCellViewModel(_immersive,FeatureResources.GeneralDolbyAtmosForContent,command: new RelayCommand(TurnOnImmersiveAsync), commandParameter:_immersive,icon:headTrackingState ? LottieAnimationTypes.SpatialAudioImmersiveActiveModeHt : LottieAnimationTypes.SpatialAudioImmersiveActiveMode)
            {
                IdentificationObject = _immersive, 
                IsSelected=ActiveAnimation != null && 
                           (ActiveAnimation.Value == LottieAnimationTypes.SpatialAudioImmersiveActiveMode ||
                            ActiveAnimation.Value == LottieAnimationTypes.SpatialAudioImmersiveActiveModeHt)
            },
            _headTrackingSwitch
        };
    }

    /// <summary>
    /// Any mode outside the three listed maps to Off.
    /// </summary>
    private StereoVirtualizerMode Convert(SpatialAudioMode mode)
    {
        return mode switch
        {
            SpatialAudioMode.Off => StereoVirtualizerMode.Off,
            SpatialAudioMode.StereoVirtualizer => StereoVirtualizerMode.StereoVirtualizer,
            SpatialAudioMode.DolbyAudioVirtualizerAtmos => StereoVirtualizerMode
                .DolbyAudioVirtualizerAtmos,
            _ => StereoVirtualizerMode.Off
        };
    }
}
