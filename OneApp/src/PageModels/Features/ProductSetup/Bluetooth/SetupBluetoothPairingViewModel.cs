/*
 * Drives the setup step that has the user pair the product with the phone as a Bluetooth audio
 * device. The page starts in the Initial state with a settings button and a not-now button.
 * Choosing settings puts the product in pairing mode, records InSettings and opens the phone's
 * Bluetooth settings. The next UpdatePageContentAsync, run on load or on return from background,
 * then switches to Searching with a single Continue button. Each update reconnects over BLE if
 * needed and then checks for an audio connection. A detected connection, the not-now button or
 * Continue moves the setup conductor on and cancels any pending checks.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Bluetooh;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.PageModels.Features.InAppWebView;
using OneApp.Play;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.PageModels.Features.ProductSetup.Bluetooth;

public class SetupBluetoothPairingViewModel : ImageContentArchetypeViewModel
{
    private readonly Lazy<IExternalAppService> _externalAppService;
    private readonly Lazy<IAudioConnectionManager> _audioConnectionManager;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<INotificationManager> _notificationManager;

    private static ILogger _logger = LoggerFactory.CreateLogger(nameof(SetupBluetoothPairingViewModel));
    private ProductType _productType;
    private IBlePortableAudioProduct _product;
    /// <summary>
    /// Current step of the flow. Assign it only through ScreenState so the body text and spinner
    /// follow it.
    /// </summary>
    private State _screenState;
    private bool _settingsButtonEnabled;
    private bool _showSpinner;
    /// <summary>
    /// False while the product's audio source is Cd or Capture. It also gates
    /// SettingsButtonEnabled.
    /// </summary>
    private bool _isEnabled = true;
    /// <summary>
    /// Stays true until the first UpdatePageContentAsync finishes. That first audio check queries
    /// once instead of polling.
    /// </summary>
    private bool _isFirst = true;
    /// <summary>
    /// Cleared by ContinueInSetupFlowAsync, so an audio check that finishes after the page has
    /// moved on does not advance the flow again.
    /// </summary>
    private bool _isOnScreen = true;
    /// <summary>
    /// Sources of in-flight audio checks, guarded by locking the list itself. They are cancelled
    /// and the list is emptied when the flow continues.
    /// </summary>
    private List<CancellationTokenSource> _tokenSources = new();

    enum State
    {
        Initial,
        InSettings,
        Connecting,
        Searching
    }

    public LabelViewModel SetupBluetoothPairingBody { get; } = new(true);

    public SetupBluetoothPairingViewModel(Lazy<IExternalAppService> externalAppService, Lazy<IAudioConnectionManager> audioConnectionManager, Lazy<ITinyMessengerHub> messengerHub, Lazy<INotificationManager> notificationManager)
    {
        PageTitle = FeatureResources.PageTitleBluetoothPairing;

        _externalAppService = externalAppService;
        _audioConnectionManager = audioConnectionManager;
        _messengerHub = messengerHub;
        _notificationManager = notificationManager;

        NextCommand = new RelayCommand(Next);
        PhoneSettingsCommand = new RelayCommand(PhoneSettings);
        BigTitleVisible = false;
        FooterViewModel.UsePrimaryButton(SettingsButtonContent, PhoneSettingsCommand);
        FooterViewModel.UseSecondaryButton(NotNowButtonContent, NextCommand);
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.GeneralCancel;
    public string SettingsButtonContent => FeatureResources.SetupBluetoothPairingSetupSettings;
    public string NotNowButtonContent => FeatureResources.SetupBluetoothPairingSetupNotNow;
    public string WiredWarningText => FeatureResources.SetupBluetoothPairingSetupWiredWarning;

    public bool IsEnabled
    {
        get => _isEnabled;
        set => Set(ref _isEnabled, value);
    }

    public bool SettingsButtonEnabled
    {
        // Reads as false whenever the page is disabled, whatever the stored flag holds.
        get => _settingsButtonEnabled && _isEnabled;
        set => Set(ref _settingsButtonEnabled, value);
    }

    public RelayCommand NextCommand { get; }
    public RelayCommand PhoneSettingsCommand { get; }

    public bool ShowSpinner
    {
        get => _showSpinner;
        private set
        {
            Set(ref _showSpinner, value);
        }
    }

    private State ScreenState
    {
        get => _screenState;
        set
        {
            _screenState = value;
            // Without a product type there is no display name to format. Only the state is stored,
            // and the text and spinner keep their previous values.
            if (_productType is null)
                return;
            // Connecting and Searching share the searching text. Initial and InSettings show the
            // default pairing instructions.
            SetupBluetoothPairingBody.Text = (ScreenState switch
            {
                State.Connecting or State.Searching
                    => FeatureResources.SetupBluetoothPairingBodySearching.SafeFormat(_productType.DisplayName).ReplaceBreakKeywordsWithNewLines(),
                _ => FeatureResources.SetupBluetoothPairingBody.SafeFormat(_productType.DisplayName).ReplaceBreakKeywordsWithNewLines(),
            });
            ShowSpinner = ScreenState switch { State.Connecting or State.Searching => true, _ => false };
        }
    }

    private IExternalAppService ExternalAppService => _externalAppService.Value;
    private IAudioConnectionManager AudioConnectionManager => _audioConnectionManager.Value;
    private ITinyMessengerHub MessengerHub => _messengerHub.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;

    /// <summary>
    /// Re-runs the page update when the app returns to the foreground, which is how a return from
    /// the phone's Bluetooth settings is picked up.
    /// </summary>
    public async void OnComingFromBackground()
    {
        await UpdatePageContentAsync();
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        if (SetupConductor?.Parameters is not null)
        {
            ProductInfo = SetupConductor.Parameters.ProductInfo;
            ProductImageType = ProductImageType.Lanlarix;
            _productType = ProductTypeFactory.GetByProductInfo(ProductInfo);
            _product = (SetupConductor.Parameters as SetupParameters).BlePortableAudioProduct;

            // Set after _productType is assigned so the setter can format the body text.
            ScreenState = State.Initial;
            if (_productType?.Capabilities.TypeCapabilities.SupportsBaldwin ?? false)
            {
                var product = SetupConductor.Parameters.Product;
                // The handler is subscribed first and the current source applied next, so the
                // enabled state is right from the start and follows later changes. The unload
                // override removes it under the same capability check.
                product.Playback.AudioSourceChanged += OnAudioSourceChanged;
                OnAudioSourceChanged(this, await product.Playback.GetAudioSourceAsync());
            }
        }
    }

    protected override async Task OnDerivedLoadAsync()
    {
        await UpdatePageContentAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        if (_productType?.Capabilities.TypeCapabilities.SupportsBaldwin ?? false)
        {
            SetupConductor.Parameters.Product.Playback.AudioSourceChanged -= OnAudioSourceChanged;
        }
        return base.OnDerivedUnloadAsync();
    }

    private async Task UpdatePageContentAsync()
    {
        _isOnScreen = true;
        // Coming back from the settings app shows the searching state. Both footer buttons are
        // replaced by one Continue button.
        if (ScreenState is State.InSettings)
        {
            ScreenState = State.Searching;
            FooterViewModel.RemovePrimaryButton();
            FooterViewModel.RemoveSecondaryButton();
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralContinue, new RelayCommand(() => ContinueInSetupFlowAsync()));
        }

        if (SetupConductor?.Parameters is null)
        {
            _isFirst = false;
            return;
        }

        // Reconnecting first makes the BLE product reference, and with it the MAC address used by
        // the audio check, current.
        await ReconnectIfNeededAsync(SetupConductor.Parameters.Product);
        // _isFirst is cleared only after this check, so the first load does a single query and
        // every later update polls.
        await CheckAudioConnectionAsync(_isFirst);
        _isFirst = false;
    }

    private async Task CheckAudioConnectionAsync(bool isFirst)
    {
        // Each check gets its own source, registered so that ContinueInSetupFlowAsync can cancel
        // it.
        var cancellationTokenSource = new CancellationTokenSource();
        var token = cancellationTokenSource.Token;
        lock (_tokenSources)
        {
            _tokenSources.Add(cancellationTokenSource);
        }

        // The audio lookup uses the MAC address string, so it is read from the device when it has
        // not been read yet.
        if (_product is PlayPortableAudioProduct product && product.MacAddressProperty is not null && _product.MacAddressString is null)
        {
            await product.MacAddressProperty.ReadValueAsync(token);
        }

        if (await DetermineIfAudioConnectedAsync(isFirst, token))
        {
            // The success notice shows even if the flow has already moved on. Only the
            // continuation is skipped when cancelled or off-screen.
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.SetupBluetoothPairingSuccess, NotificationType.Success));
            if (token.IsCancellationRequested || !_isOnScreen)
                return;
            await ContinueInSetupFlowAsync();
        }
        else if (ScreenState is State.Searching)
        {
            // A failure is reported only after a search started from settings. Resetting to
            // Initial restores the default text and hides the spinner.
            if (_productType?.DisplayName is string ptDisplayName)
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.SetupBluetoothPairingFailed.SafeFormat(ptDisplayName), NotificationType.Failure));
            ScreenState = State.Initial;
        }
    }

    private async Task<bool> DetermineIfAudioConnectedAsync(bool isFirst, CancellationToken token)
    {
        bool isAudioConnected = await AudioConnectionManager.IsProductConnectedThroughAudio(_product?.MacAddressString);
        var maxWait = 10000; //10 sec
        var start = DateTime.UtcNow;
        // On the first check the single result is returned. Otherwise the loop polls every
        // MinimumLoadingDurationInMs until connected, cancelled or 10000 ms have passed. The limit
        // is tested after each query, so the last query's result is returned and the wait can run
        // past ten seconds by one delay and one query.
        while (isFirst is false && isAudioConnected is false)
        {
            await Task.Delay(MinimumLoadingDurationInMs);
            isAudioConnected = await AudioConnectionManager.IsProductConnectedThroughAudio(_product?.MacAddressString);
            if ((DateTime.UtcNow - start).TotalMilliseconds >= maxWait || token.IsCancellationRequested)
                break;
        }

        return isAudioConnected;
    }

    private async Task ReconnectIfNeededAsync(IProduct product)
    {
        // Runs only when a product is known and reports no BLE connection. A null _product skips
        // reconnecting.
        if (_product?.IsBleConnected is false)
        {
            ScreenState = State.Connecting;
            _logger.Info($"Product disconnected during pairing. Trying to reconnect..");
            // A product that is already connected is used as is. Otherwise the code waits, with a
            // 30-second timeout, for Connect to yield true. The result is only logged.
            bool isConnected = product.IsConnected ? true : await product.ConnectionManager.Connect().WaitWithTimeoutAsync(isConnected => isConnected, TimeSpan.FromSeconds(30));
            // Refreshes the BLE product from the reconnected product, keeping the old reference
            // when none is returned.
            _product = (product as IPortableProduct)?.GetPortableProduct() ?? _product;
            _logger.Info(isConnected ? "Reconnected succesfully" : "Failed reconnecting");
        }
    }

    private async void Next()
    {
        MessengerHub.Publish(BluetoothPairingAnalyticsMessageBase.CreateNoPairing(SetupConductor.Parameters.ProductInfo));
        await ContinueInSetupFlowAsync();
    }

    private async void PhoneSettings()
    {
        // Stops when the wired-audio check does not pass, leaving pairing mode and the phone
        // settings untouched.
        if (!await DH2WiredWarningHelper.CheckAudioSourceAsync(SetupConductor, PageLoader, _logger))
        {
            return;
        }

        if (_product is not null)
        {
            // Switches the product into pairing mode before the phone settings open.
            await _product.WritePairingModeAsync(Core.Models.Product.Pairing.AudioConnectActionCommand.Pairing);

            // Product types with this capability are also disconnected. Any error from the
            // disconnect is ignored so the settings still open.
            if (ProductTypeFactory.GetByProductInfo(ProductInfo)?.Capabilities.TypeCapabilities.FastpairDisconnectBaldwin ?? false)
            {
                try { await _product.DisconnectAsync(); } catch(Exception) { }
            }
        }

        MessengerHub.Publish(BluetoothPairingAnalyticsMessageBase.CreateOldWay(SetupConductor.Parameters.ProductInfo));
        // InSettings makes the next page update switch to Searching.
        ScreenState = State.InSettings;
        ExternalAppService.OpenBluetoothSettings();
    }

    private async Task ContinueInSetupFlowAsync()
    {
        // Marks the page off-screen and cancels every pending audio check before advancing, so
        // none of them calls NextComponentAsync a second time.
        _isOnScreen = false;
        lock (_tokenSources)
        {
            foreach (var cancellationTokenSource in _tokenSources)
            {
                cancellationTokenSource.Cancel();
            }
            _tokenSources.Clear();
        }
        await SetupConductor.NextComponentAsync();
    }

    private void OnAudioSourceChanged(object? sender, AppAudioSources e)
    {
        // Cd and Capture disable the page controls, and every other source enables them.
        IsEnabled = e.AudioSource switch
        {
            AppAudioSource.Cd or AppAudioSource.Capture => false,
            _ => true
        };
    }
}
