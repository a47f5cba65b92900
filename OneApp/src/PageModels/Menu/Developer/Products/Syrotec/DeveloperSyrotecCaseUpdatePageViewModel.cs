/*
 * Backs a developer page for updating the case of the selected Syrotec product. While the page is
 * loaded, a poller calls OnPollingForInfo with a message. That callback refreshes the information
 * and connection labels, the connected flag, and whether the start-update button is enabled. A
 * version lookup stores firmware update information. That information gates the start button and
 * lets StartSoftwareUpdateAsync warn when the case already reports that version. Both update
 * buttons go through one DeveloperDE16CaseUpdater, whose progress text comes back through
 * ProgressUpdated into the progress label.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Managers.DFU.Case;
using OneApp.Application.Developer.DFU;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Software;
using OneApp.Core.Models.Networking;
using OneApp.Developer;
using OneApp.Developer.Bluetooth.BleHelpers;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System;
using System.Threading.Tasks;

namespace OneApp.PageModels.Menu.Developer.Products.Syrotec;

public class DeveloperSyrotecCaseUpdatePageViewModel : PageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperSyrotecCaseUpdatePageViewModel));
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private readonly DeveloperDE16CaseUpdater _caseUpdater;
    private readonly DeveloperBleProductCaseInfoPoller _toolsBleHelper;
    private readonly SyrotecProduct _product;
    /// <summary>
    /// Holds the keep-screen-on handle taken in OnLoadAsync; disposing it in OnUnloadAsync releases
    /// it.
    /// </summary>
    private IDisposable? _keepScreenTurnedOnDisposable;
    /// <summary>
    /// Set only by the version lookup. While it is null, the start button stays disabled and the
    /// same-version check is skipped.
    /// </summary>
    private PortableProductFirmwareUpdateInformation? _productFirmwareUpdateInformation;
    private bool _isConnectedAndReady;

    public DeveloperSyrotecCaseUpdatePageViewModel(
        IAppServices appServices,
        IAppManagers appManagers,
        IProductDiscoveryManager productDiscoveryManager)
    {
        PageTitle = DebugStrings.NoNeedForTranslation("Syrotec case update");

        _appServices = appServices;
        _appManagers = appManagers;
        // The null-forgiving cast turns a non-Syrotec selection into null, which the next line
        // rejects, so the page cannot be built for any other product.
        _product = (_appManagers.ProductManager.SelectedProduct as SyrotecProduct)!;
        _product.ThrowIfObjectIsNull(objectName: nameof(_product));

        // The poller is created here but only started in OnLoadAsync and stopped in OnUnloadAsync,
        // so the labels only refresh while the page is loaded.
        _toolsBleHelper = new DeveloperBleProductCaseInfoPoller(OnPollingForInfo);

        // The updater reports through this command, so its formatted summaries replace the
        // progress label text.
        _caseUpdater = new DeveloperDE16CaseUpdater(appServices, productDiscoveryManager)
        {
            ProgressUpdatedCommand = new RelayCommand<string>(ProgressUpdated)
        };

        CaseInformationLabelViewModel = new LabelViewModel();

        ConnectionCaseButton = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Connect case"),
            Command = new RelayCommand(ConnectToCase)
        };

        DisconnectCaseButton = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Disconnect case"),
            Command = new RelayCommand(DisconnectCase),
        };

        ConnectionLabelViewModel = new LabelViewModel();

        TargetVersionInputViewModel = new FormFieldViewModel(
            new EntryInputViewModel
            {
                Placeholder = DebugStrings.NoNeedForTranslation("Target version [if none, it takes the Official Market Release]"),
            });

        LookForTargetVersionButton = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Look for target version"),
            Command = new RelayCommand(async () =>
            {
                // A failed lookup is only logged; the available-version label and the stored
                // update information keep their previous values.
                try
                {
                    await GetAmadusCaseSoftwareUpdateAsync();
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Failed looking up case software update");
                }
            })
        };

        AvailableVersionToUpdateToLabelViewModel = new LabelViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("No version")
        };

        StartSoftwareUpdateButtonViewModel = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Start software update"),
            IsEnabled = false,
            Command = new RelayCommand(async () => await StartSoftwareUpdateAsync()),
        };

        UpdateProgressLabel = new LabelViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("No update in progress...")
        };

        // No enabled state is set for this button, so it can be pressed without a connection or a
        // prior version lookup.
        LocalFileSoftwareUpdateButtonViewModel = new ButtonViewModel
        {
            Text = DebugStrings.NoNeedForTranslation("Start local file sw update"),
            Command = new RelayCommand(async () => await StartLocalSoftwareUpdateAsync()),
        };
    }

    public LabelViewModel CaseInformationLabelViewModel { get; }

    public ButtonViewModel ConnectionCaseButton { get; }

    public ButtonViewModel DisconnectCaseButton { get; }

    public LabelViewModel ConnectionLabelViewModel { get; }

    public FormFieldViewModel TargetVersionInputViewModel { get; }

    public ButtonViewModel LookForTargetVersionButton { get; }

    public LabelViewModel AvailableVersionToUpdateToLabelViewModel { get; }

    public ButtonViewModel StartSoftwareUpdateButtonViewModel { get; }

    public ButtonViewModel LocalFileSoftwareUpdateButtonViewModel { get; }

    public LabelViewModel UpdateProgressLabel { get; }

    public bool IsConnectedAndReady
    {
        get => _isConnectedAndReady;
        private set => Set(ref _isConnectedAndReady, value);
    }

    #region Overrides

    protected override Task OnLoadAsync()
    {
        _keepScreenTurnedOnDisposable = _appServices.AppEssentials.KeepScreenTurnedOn();

        // Polling targets the product selected when the page was built, because _product is fixed
        // in the constructor.
        _toolsBleHelper.StartPollForInfo(_product);
        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        _keepScreenTurnedOnDisposable?.Dispose();

        _toolsBleHelper.StopPolling();
        return base.OnUnloadAsync();
    }

    #endregion

    #region Private methods

    private void ProgressUpdated(string? progressText)
    {
        UpdateProgressLabel.Text = progressText;
    }

    private void OnPollingForInfo(string message)
    {
        var productCase = _product.SyrotecProductCaseManager.ProductCase;

        // The connection label only changes when the case's BLE product exposes initialization
        // info; otherwise it keeps its last text.
        if (productCase.RalvinexCaseBleProduct is IInitializationBleProduct bleProductWithInitilizationInfo)
        {
            ConnectionLabelViewModel.Text = DebugStrings.NoNeedForTranslation($"Connected: {productCase.IsConnected} (initiated: {bleProductWithInitilizationInfo.HasBeenInitiated})");
        }

        IsConnectedAndReady = productCase.IsConnected;
        // Example: a connected case with a lookup that found an update enables the button; a
        // missing lookup result or HasUpdate false keeps it disabled.
        StartSoftwareUpdateButtonViewModel.IsEnabled = productCase.IsConnected && _productFirmwareUpdateInformation?.HasUpdate == true ? true : false;
        CaseInformationLabelViewModel.Text = message;
    }

    /// <summary>
    /// Being async void, this runs from the command without being awaited, so errors are caught and
    /// logged here and go nowhere else.
    /// </summary>
    private async void ConnectToCase()
    {
        try
        {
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
            var connectionManager = _product.SyrotecProductCaseManager.ProductCase.ConnectionManager;
            // Disconnect takes the cancellation token by reference, so a default token is held in
            // a local to pass.
            System.Threading.CancellationToken ct = default;
            connectionManager.Disconnect(ref ct, false);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed initiate case disconnection");
        }
    }

    private async Task GetAmadusCaseSoftwareUpdateAsync()
    {
        // If the case's update manager is not the Syrotec one, the earlier lookup result is kept
        // and the label below is rebuilt from it.
        if (_product?.SyrotecProductCaseManager.ProductCase.SoftwareUpdateManager is SyrotecProductCaseSoftwareUpdateManager updateManager)
        {
            // The field text is forwarded unchanged, whether empty or not.
            _productFirmwareUpdateInformation = await updateManager.GetSyrotecCaseSoftwareUpdateAsync(TargetVersionInputViewModel.Value);
        }

        AvailableVersionToUpdateToLabelViewModel.Text = _productFirmwareUpdateInformation?.HasUpdate == true
            ? DebugStrings.NoNeedForTranslation($"Version to update to: {_productFirmwareUpdateInformation.Version}")
            : DebugStrings.NoNeedForTranslation("No update");
    }

    private async Task StartSoftwareUpdateAsync()
    {
        // The same-version prompt only appears after a lookup; without one the update starts
        // straight away with the field text as target.
        if (_productFirmwareUpdateInformation != null)
        {
            var targetVersion = _productFirmwareUpdateInformation.Version.ToString();
            var currentVersion = _product?.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct?.SoftwareVersion;
            // The versions are compared as plain strings, so "1.2.0" and "1.2" count as different
            // and no prompt is shown.
            if (targetVersion == currentVersion)
            {
                // the case already runs the target version
                var response = await _appServices.Dialog.ShowPromptAsync(DebugStrings.NoNeedForTranslation("You are about to install the same version on the case - do you want to proceed?"));
                if (!response)
                    return;

                _logger.Info($"About to install the same version on case; version={targetVersion}");
            }
        }
        
        // The typed field value is passed as the target, not the version the lookup returned.
        await _caseUpdater.StartSoftwareUpdateAsync(_product?.SyrotecProductCaseManager.ProductCase, TargetVersionInputViewModel.Value);
    }

    private async Task StartLocalSoftwareUpdateAsync()
    {
        // No target version is passed; the updater asks for a local package instead.
        await _caseUpdater.StartSoftwareUpdateAsync(_product?.SyrotecProductCaseManager.ProductCase, useLocalFile: true);
    }

    #endregion
}
