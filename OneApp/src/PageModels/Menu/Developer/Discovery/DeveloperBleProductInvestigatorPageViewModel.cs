using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using FFImageLoading.Helpers;
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Case;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.DeviceAuthenticity;
using OneApp.Core.Models.Product.Battery;
using OneApp.Developer.Bluetooth.BleHelpers;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Play.Interfaces;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Enums;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.Ble;
using OneApp.SharedPortableAudio.Services.Features.Battery;

namespace OneApp.PageModels.Menu.Developer.Discovery;

/// <summary>
/// Developer page listing one device's readings as tappable cells; each tap re-reads that value
/// from the device and replaces the cell text.
/// </summary>
public class DeveloperBleProductInvestigatorPageViewModel : PageViewModelBase
{
    public const string JabberIdParameterKey = nameof(JabberIdParameterKey);

    private readonly IAppManagers _appManagers;

    private readonly IAppServices _appServices;
    private readonly ICaseManager _caseManager;
    private IPortableProduct _portableProduct;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperBleProductInvestigatorPageViewModel));

    public ObservableCollection<DeveloperDeviceInvestigatorItemViewModel> Items { get; } = new();

    public DeveloperBleProductInvestigatorPageViewModel(IAppManagers appManagers,
                                                        IAppServices appServices,
                                                        ICaseManager caseManager)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _caseManager = caseManager;

        ToolsBleProductHelper = new DeveloperBleProductInfoPoller();
        ToolsBleCaseHelper = new DeveloperBleProductCaseInfoPoller();

        PageTitle = "Ble device";
    }

    public DeveloperBleProductInfoPoller ToolsBleProductHelper { get; }
    public DeveloperBleProductCaseInfoPoller ToolsBleCaseHelper { get; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The page must be opened with the JabberIdParameterKey parameter, or the dictionary
        // indexer throws. A product that is not an IPortableProduct leaves _portableProduct null,
        // and the readers then answer "N/A".
        _portableProduct = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdParameterKey]) as IPortableProduct;
        
        // Initial cell values are taken once from cached state here; only a tap on a cell
        // refreshes it.
        PopulateWithDeviceItems();

        return base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Polling runs only while the page is loaded and is stopped in OnUnloadAsync, so the two calls
    /// must stay paired.
    /// </summary>
    protected override Task OnLoadAsync()
    {
        ToolsBleProductHelper.StartPollForInfo(_portableProduct);
        ToolsBleCaseHelper.StartPollForInfo(_portableProduct);
        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        ToolsBleProductHelper.StopPolling();
        ToolsBleCaseHelper.StopPolling();
        return base.OnUnloadAsync();
    }

    private void PopulateWithDeviceItems()
    {

        // Cell order here is the order shown on screen. Each command first writes "reading..." so
        // the user sees the tap before the awaited read finishes.
        AddInfoCell("version", _portableProduct
                                 ?.GetPortableProduct()
                                 ?.SoftwareVersion, new RelayCommand<DeveloperDeviceInvestigatorItemViewModel>(async itemViewModel =>
        {
            itemViewModel.Info = "reading...";
            itemViewModel.Info = await ReadCurrentSoftwareVersionAsync();
        }));
        AddInfoCell("battery", DeveloperProductHelper.FormatBatteryInfo((_portableProduct as IProduct)?.BatteryManager.CurrentBatteryInfo), new RelayCommand<DeveloperDeviceInvestigatorItemViewModel>(async itemViewModel =>
        {
            itemViewModel.Info = "reading...";
            itemViewModel.Info = await ReadCurrentBatteryInfoAsync();
        }));
        // Result.Value blocks on a pending volume task; the "none initial" fallback covers only a
        // null product, Volume or inner Volume.
        AddInfoCell("volume", _portableProduct?.Volume?.Volume?.Result.Value.ToString() ?? "none initial", new RelayCommand<DeveloperDeviceInvestigatorItemViewModel>(async itemViewModel =>
        {
            itemViewModel.Info = "reading...";
            itemViewModel.Info = await ReadCurrentVolumeInfoAsync();
        }));
        AddInfoCell("case version", CurrentCaseSoftwareVersion(), new RelayCommand<DeveloperDeviceInvestigatorItemViewModel>(async itemViewModel =>
        {
            itemViewModel.Info = "reading...";
            itemViewModel.Info = await ReadCurrentCaseSoftwareVersionAsync();
        }));
        AddInfoCell("case battery", CurrentCaseBatteryInfo(), new RelayCommand<DeveloperDeviceInvestigatorItemViewModel>(async itemViewModel =>
        {
            itemViewModel.Info = "reading...";
            itemViewModel.Info = await ReadCaseBatteryInfoAsync();
        }));
        AddInfoCell("production data", "nothing yet", new RelayCommand<DeveloperDeviceInvestigatorItemViewModel>(async itemViewModel =>
        {
            itemViewModel.Info = "reading...";
            itemViewModel.Info = await GetProductionJsonAsync();
        }));
        AddInfoCell("playground", "nothing yet", new RelayCommand<DeveloperDeviceInvestigatorItemViewModel>(async itemViewModel =>
        {
            itemViewModel.Info = "reading...";
            itemViewModel.Info = await PerformPlaygroundActionAsync();
        }));
    }

    /// <summary>
    /// Only a BleProduct can be asked for a live version; any other product type gives "N/A".
    /// </summary>
    private async Task<string> ReadCurrentSoftwareVersionAsync()
    {
        if (_portableProduct is null) { return "N/A"; }

        if(_portableProduct.GetPortableProduct() is BleProduct bleProduct)
        {
            return await bleProduct.GetCurrentSoftwareVersionAsync() ?? "no software version";
        }

        return "N/A";
    }

    private async Task<string> ReadCurrentBatteryInfoAsync()
    {
        if (_portableProduct is null) { return "N/A"; }

        var batteryInfo = await _portableProduct.BatteryManager.GetBatteryInfoAsync();
        return DeveloperProductHelper.FormatBatteryInfo(batteryInfo);
    }

    private async Task<string> ReadCurrentVolumeInfoAsync()
    {
        if (_portableProduct?.GetPortableProduct() is not SyrotecPortableAudioProduct audioProduct) { return "N/A"; }

        var volume = await audioProduct.ReadVolumeAsync();
        return $"Volume={volume}";
    }
     /// <summary>
     /// A play case from the case manager takes precedence; the Syrotec product's own case is tried
     /// only when no such case exists.
     /// </summary>
     private async Task<string> ReadCurrentCaseSoftwareVersionAsync()
    {
        if (_caseManager.CaseProduct is IPlayCaseBleProduct playCaseBleProduct)
        {
            // A null or empty firmware string is reported as "no version".
            return await playCaseBleProduct.ReadCaseFirmwareVersionAsync() is string productJsonData && !string.IsNullOrEmpty(productJsonData) ? productJsonData : "no version";
        }

        if (_portableProduct is not ISyrotecProduct syrotecProduct) { return "not syrotec product"; }

        if (syrotecProduct.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct is BleProduct bleProduct)
        {
            return await bleProduct.GetCurrentSoftwareVersionAsync() ?? "no software version";
        }

        return "N/A";
    }

    /// <summary>
    /// Cached counterpart of ReadCurrentCaseSoftwareVersionAsync with the same precedence, so the
    /// initial text and the tapped text come from the same source.
    /// </summary>
    private string CurrentCaseSoftwareVersion()
    {
        if (_caseManager.CaseProduct is IPlayCaseBleProduct playCaseBleProduct)
        {
            return playCaseBleProduct?.SoftwareVersion ?? "no version";
        }

        if (_portableProduct is not ISyrotecProduct syrotecProduct) { return "not syrotec product"; }

        if (syrotecProduct.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct is BleProduct bleProduct)
        {
            return bleProduct?.SoftwareVersion ?? "no version";
        }

        return "N/A";
    }

    /// <summary>
    /// Play cases report the raw battery result; Syrotec cases go through FormatBatteryInfo, so the
    /// two text formats differ.
    /// </summary>
    private string CurrentCaseBatteryInfo()
    {
        if (_caseManager.CaseProduct is IPlayCaseBleProduct playCaseBleProduct)
        {
            return (playCaseBleProduct.Battery)?.Value?.Result.ToString() ?? "no battery info";
        }

        if (_portableProduct is not ISyrotecProduct syrotecProduct) { return "N/A"; }

        var info = syrotecProduct.SyrotecProductCaseManager.ProductCase.BatteryManager.CurrentBatteryInfo;
        return DeveloperProductHelper.FormatBatteryInfo(info);
    }

    /// <summary>
    /// Shows product and case production data in two dialogs, one after the other, and returns
    /// "finished" for the cell. Both fetches complete before the first dialog appears.
    /// </summary>
    private async Task<string> GetProductionJsonAsync()
    {
        if (_portableProduct is not ISyrotecProduct syrotecProduct) { return "N/A"; }

        if (syrotecProduct.SyrotecProductCaseManager.ProductCase is not SyrotecCaseAppProduct productCase) { return "No case product"; }

        DeviceProductionData productProductionData = await syrotecProduct.SyrotecAuthInfoManager.GetProductionDataAsync();
        DeviceProductionData caseProductionData = await productCase.AuthInfoManager.GetProductionDataAsync();

        var productionDataBuilder = new StringBuilder().AppendLine("Product:")
                                                     .AppendLine(productProductionData?.ProductionData ?? "no production data");

        // The second dialog opens only after the first one is closed, because each call is
        // awaited.
        await _appServices.Dialog.ShowMessageAsync(productionDataBuilder.ToString());
        
        var caseProductionDataBuilder = new StringBuilder().AppendLine("Case:")
                                                           .AppendLine(caseProductionData?.ProductionData ?? "no production data");

        await _appServices.Dialog.ShowMessageAsync(caseProductionDataBuilder.ToString());

        return "finished";
    }

    /// <summary>
    /// Starts the connect/disconnect stress test, but only while a BLE product is connected;
    /// otherwise returns "N/A".
    /// </summary>
    private async Task<string> PerformPlaygroundActionAsync()
    {
        if ((_portableProduct?.ConnectionManager is INewPortableProductConnector connectionManager) && connectionManager.ConnectedBleProduct is not null)
        {
            var sb = new StringBuilder();

            // Background connect-on-launch is paused so it cannot reconnect in the middle of a
            // cycle. The flag is never set back to false here.
            ServiceHelper.GetService<IConnectOnLaunchManager>()!.PauseConnectInTheBackground = true;  // We do not trust connect on launch

            await ConnectAndDisconnectALotAsync(connectionManager);

            // The builder is never written to, so the cell ends up empty after the run.
            return sb.ToString();
        }

        return "N/A";
    }

    /// <summary>
    /// Runs 100 cycles. Each cycle disconnects until no BLE product remains, then connects until
    /// one is present. Either loop retries every 100 ms with no cap, so a device that never
    /// connects keeps the loop running forever.
    /// </summary>
    private async Task ConnectAndDisconnectALotAsync(INewPortableProductConnector connectionManager)
    {
        for (var index = 0; index < 100; index++)
        {
            _logger.Debug(() => $"{index + 1}. Started");

            while (connectionManager.ConnectedBleProduct is not null)
            {
                DisconnectResultsEnum result = await connectionManager.DisconnectAndWaitForResultAsync();
                _logger.Info($"XXX DISCONNECT - {index + 1}: Result={result}");

                await Task.Delay(100);
            }

            while (connectionManager.ConnectedBleProduct is null)
            {
                var result = await connectionManager.ConnectAndWaitForResultAsync();
                _logger.Info($"XXX CONNECT - {index + 1}: Result={result}");

                await Task.Delay(100);
            }

            _logger.Debug(() => $"{index + 1}. Finished");
        }
    }

    /// <summary>
    /// Reads the case battery level live, with the same play-case-first precedence as the other
    /// case readers.
    /// </summary>
    private async Task<string> ReadCaseBatteryInfoAsync()
    {
        if (_caseManager.CaseProduct is IPlayCaseBleProduct playCaseBleProduct && playCaseBleProduct.Battery is not null)
        {
            var battery = await playCaseBleProduct.Battery.ReadValueAsync(CancellationToken.None);
            return $"{battery.Result}";
        }
        
        if (_portableProduct is not ISyrotecProduct syrotecProduct) { return "N/A"; }

        if (syrotecProduct.SyrotecProductCaseManager.ProductCase.RalvinexCaseBleProduct is not null)
        {
            ProductBatteryInfo batteryInfo = await syrotecProduct.SyrotecProductCaseManager.ProductCase.BatteryManager.GetBatteryInfoAsync();

            if(batteryInfo != null)
            {
                // Only the single/right entry is shown, prefixed "C=".
                return $"C={batteryInfo.SingleOrRightBatteryInfo?.BatteryLevel} ({batteryInfo.SingleOrRightBatteryInfo?.ChargingState})";
            }
        }
        return "N/A";
    }

    private void AddInfoCell(string title, string initialValue, RelayCommand<DeveloperDeviceInvestigatorItemViewModel> command) 
    {
        var developerDeviceInvestigatorItemViewModel = new DeveloperDeviceInvestigatorItemViewModel(title);
        developerDeviceInvestigatorItemViewModel.Info = initialValue;
        developerDeviceInvestigatorItemViewModel.Command = command;
        
        Items.Add(developerDeviceInvestigatorItemViewModel);
    }
}

/// <summary>
/// One cell on the page: a fixed title, mutable info text that raises change notification, and the
/// command run when the cell is tapped.
/// </summary>
public class DeveloperDeviceInvestigatorItemViewModel : ViewModelBase
{
    private string _info;
    public DeveloperDeviceInvestigatorItemViewModel(string title)
    {
        Title = title;
    }

    public string Title { get; }
    public System.Windows.Input.ICommand Command { get; set; }
    public string Info
    {
        get => _info;
        set => Set(ref _info, value);
    }
}
