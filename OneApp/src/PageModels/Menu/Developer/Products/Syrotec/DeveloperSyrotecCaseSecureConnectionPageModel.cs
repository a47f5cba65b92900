/*
 * Developer page model for testing the charging case of the selected Syrotec product: connecting,
 * disconnecting and requesting a secure connection while case status is shown live. On load it
 * keeps the screen on and starts a poller, which calls OnPollingForInfo with a message that
 * refreshes the connection labels and IsConnectedAndReady. A secure-connection request starts a
 * one-second countdown from 30 in CountdownLabelViewModel while the pairing manager call is
 * awaited, then writes the result or error to the status label. Timer ticks arrive on a
 * thread-pool thread, and label updates from the timer and the request are queued to the main
 * thread. Unload releases the screen-on handle, stops polling and tears down any countdown timer.
 */
using System.Timers;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.ViewModels;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces.Managers;
using OneApp.Developer.Bluetooth.BleHelpers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using Microsoft.Maui.ApplicationModel;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Syrotec.Extensions;

namespace OneApp.PageModels.Menu.Developer.Products.Syrotec;

public class DeveloperSyrotecCaseSecureConnectionPageModel : ContentArchetypeViewModel
{
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private readonly IProductDiscoveryManager _productDiscoveryManager;
    private readonly DeveloperDE16CaseUpdater _caseUpdater;
    private readonly DeveloperBleProductCaseInfoPoller _toolsBleHelper;
    private readonly ISyrotecProduct _product;
    /// <summary>
    /// Handle returned by KeepScreenTurnedOn on load; disposing it on unload ends the screen-on
    /// request.
    /// </summary>
    private IDisposable? _keepScreenTurnedOnDisposable;
    private OneApp.SharedPortableAudio.Models.SoftwareUpdate.PortableProductFirmwareUpdateInformation? _productFirmwareUpdateInformation;
    private bool _isConnectedAndReady;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DeveloperSyrotecCaseSecureConnectionPageModel");

    public DeveloperSyrotecCaseSecureConnectionPageModel(
        IAppServices appServices,
        IAppManagers appManagers,
        IProductDiscoveryManager productDiscoveryManager)
    {
        PageTitle = DebugStrings.NoNeedForTranslation("Syrotec case update");
        _appServices = appServices;
        _appManagers = appManagers;
        _productDiscoveryManager = productDiscoveryManager;
        _product = _appManagers.ProductManager.SelectedProduct as ISyrotecProduct;
        // The page only works for an Syrotec product; any other selected product fails here at
        // construction.
        _product.ThrowIfObjectIsNull(nameof(_product));
        // The poller is given OnPollingForInfo as its callback here but does not start until
        // StartPollForInfo runs on load.
        _toolsBleHelper = new DeveloperBleProductCaseInfoPoller(OnPollingForInfo);
        CaseInformationLabelViewModel = new LabelViewModel();
        CaseSecureConnectionStatusLabelViewModel = new LabelViewModel();
        CountdownLabelViewModel = new LabelViewModel();
        RequestSecureConnectionCaseButton = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Request secure connection for case"),
            Command = new RelayCommand(RequestSecureConnectionToCase)
        };
        ConnectionCaseButton = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Connect case"),
            Command = new RelayCommand(ConnectToCase)
        };
        DisconnectCaseButton = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Disconnect case"),
            Command = new RelayCommand(DisconnectCase)
        };
        ConnectionLabelViewModel = new LabelViewModel();
    }

    public LabelViewModel CaseInformationLabelViewModel { get; }

    public ButtonViewModel ConnectionCaseButton { get; }

    public ButtonViewModel DisconnectCaseButton { get; }

    public LabelViewModel ConnectionLabelViewModel { get; }

    public bool IsConnectedAndReady
    {
        get => _isConnectedAndReady;
        // Only the poll callback writes this, so it lags the real case state by up to one poll.
        private set => Set(ref _isConnectedAndReady, value);
    }

    public ButtonViewModel RequestSecureConnectionCaseButton { get; set; }
    public ButtonViewModel BondCaseButton { get; set; }
    public ButtonViewModel DeleteBondCaseButton { get; set; }
    public LabelViewModel CaseSecureConnectionStatusLabelViewModel { get; set; }
    public LabelViewModel CountdownLabelViewModel { get; }
    /// <summary>
    /// Current countdown timer, or null when none exists; the elapsed handler compares its sender
    /// with this field to ignore ticks from a replaced or torn-down timer.
    /// </summary>
    private System.Timers.Timer? _countdownTimer;
    /// <summary>
    /// Seconds left in the bonding window; the timer thread decrements it and the main thread reads
    /// it for the label.
    /// </summary>
    private int _countdownSeconds;

    protected override Task OnDerivedLoadAsync()
    {
        _keepScreenTurnedOnDisposable = _appServices.AppEssentials.KeepScreenTurnedOn();
        _toolsBleHelper.StartPollForInfo(_product);
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _keepScreenTurnedOnDisposable?.Dispose();
        // Timer teardown follows the same order as in RequestSecureConnectionToCase: stop,
        // unsubscribe, dispose, then null, so a tick already queued finds the field null and only
        // stops its own timer.
        _toolsBleHelper.StopPolling();
        if (_countdownTimer != null)
        {
            _countdownTimer.Stop();
            _countdownTimer.Elapsed -= OnCountdownTimerElapsed;
            _countdownTimer.Dispose();
            _countdownTimer = null;
        }

        return base.OnDerivedUnloadAsync();
    }

    private void OnPollingForInfo(string message)
    {
        // Update the label to show some more details about connected case
        var productCase = _product.SyrotecProductCaseManager.ProductCase;
        // The initiation flag is only available when the case BLE product implements
        // IInitializationBleProduct; otherwise the connection label keeps its previous text while
        // the other fields still update.
        var caseBle = productCase.RalvinexCaseBleProduct as OneApp.Syrotec.Managers.Connection.IInitializationBleProduct;
        if (caseBle != null)
        {
            ConnectionLabelViewModel.Text = DebugStrings.NoNeedForTranslation($"Connected: {productCase.IsConnected} (initiated: {caseBle.HasBeenInitiated})");
        }
        IsConnectedAndReady = productCase.IsConnected;
        
        CaseInformationLabelViewModel.Text = message;
    }

    /// <summary>
    /// async void because it is bound to a RelayCommand; exceptions from the request are caught
    /// below so they do not leave the method.
    /// </summary>
    private async void RequestSecureConnectionToCase()
    {
        // Matches the 30 passed to RequestCaseSecureConnectionAsync, so the countdown tracks the
        // window that is requested.
        _countdownSeconds = 30;
        // A repeated press discards the previous timer first, so two timers never decrement the
        // same counter.
        if (_countdownTimer != null)
        {
            _countdownTimer.Stop();
            _countdownTimer.Elapsed -= OnCountdownTimerElapsed;
            _countdownTimer.Dispose();
            _countdownTimer = null;
        }

        MainThread.BeginInvokeOnMainThread(() =>
        {
            CountdownLabelViewModel.Text = $"Bonding Window Open Time remaining: {_countdownSeconds}s";
        });

        // A 1000 ms interval with AutoReset gives one tick per second: after 30 ticks the label
        // reads 0s, and the 31st takes the count to -1 and shows the expired text.
        _countdownTimer = new System.Timers.Timer(1000);
        _countdownTimer.Elapsed += OnCountdownTimerElapsed;
        _countdownTimer.AutoReset = true;
        _countdownTimer.Start();

        try
        {
            // The countdown runs on its own timer and is not stopped when this call returns or
            // fails.
            var res = await _product.SyrotecCasePairingManager.RequestCaseSecureConnectionAsync(30);
            MainThread.BeginInvokeOnMainThread(() =>
            {
                CaseSecureConnectionStatusLabelViewModel.Text = "Connection request result: " + res.ToString();
            });
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed requesting secure connection for case");
            MainThread.BeginInvokeOnMainThread(() =>
            {
                CaseSecureConnectionStatusLabelViewModel.Text = "Error: " + ex.Message;
            });
        }
    }

    private void OnCountdownTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        // The decrement happens here on the timer thread; only the label update is queued to the
        // main thread.
        _countdownSeconds--;

        MainThread.BeginInvokeOnMainThread(() =>
        {
            if (_countdownTimer == null || sender is not System.Timers.Timer timer || !ReferenceEquals(timer, _countdownTimer))
            {
                (sender as System.Timers.Timer)?.Stop();
                return;
            }

            if (_countdownSeconds >= 0)
            {
                CountdownLabelViewModel.Text = $"Bonding Window Open Time remaining: {_countdownSeconds}s";
            }
            else
            {
                // The timer is stopped but stays in the field until the next request or unload
                // disposes it.
                _countdownTimer.Stop();
                CountdownLabelViewModel.Text = "Bonding Window time expired";
            }
        });
    }

    private async void ConnectToCase()
    {
        try
        {
            // Failures are only logged; the page shows no error, and the connection labels change
            // only on the next poll.
            await _product.SyrotecProductCaseManager.ConnectToDiscoveredCaseIfAnyAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed finding and connecting case");
        }
    }

    private void DisconnectCase()
    {
        try
        {
            // Disconnect is synchronous here; the shown connection state updates through the next
            // poll, not from this call.
            _product.SyrotecProductCaseManager.ProductCase.ConnectionManager.Disconnect();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed initiate case disconnection");
        }
    }
}
