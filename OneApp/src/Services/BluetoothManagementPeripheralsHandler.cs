/*
 * Shows the product's peripherals as a sheet of switch rows, connects or disconnects one when its
 * switch is flipped, and keeps the rows and CurrentlyConnectedDevices in step with status events.
 * SupplyWithProduct must come first: it sets the product that every other call reads and
 * subscribes to status changes, which CleanUp undoes. Peripheral lists come from the product's
 * peripheral manager into _deviceList, and each fetch also refreshes CurrentlyConnectedDevices and
 * raises ConnectedPeripheralChanged. Rows are matched to devices through an Id holding the
 * peripheral's Index, and both toggles and status events rely on that match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.DeviceHistory;
using OneApp.Core.Models.Product.Peripheral;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Play.Api.Peripherals;
using OneApp.Play.Interfaces;
using OneApp.Play.Managers.Peripherals;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;

namespace OneApp.Services;

public class BluetoothManagementPeripheralsHandler
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BluetoothManagementPeripheralsHandler));
    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly ISheetManager _sheetManager;
    private IProduct? _product;
    /// <summary>
    /// Rows of the sheet last shown; status events refill this same collection in place, so it must
    /// stay the instance handed to the sheet.
    /// </summary>
    private DispatchedObservableCollection<ActionCellBaseViewModel> _sheetItems = [];
    /// <summary>
    /// Last fetched peripherals; OnPeripheralStatusChanged uses list positions as device indices.
    /// </summary>
    private List<PeripheralResult> _deviceList = [];
    public List<PeripheralResult> CurrentlyConnectedDevices { get; private set; } = [];

    public event EventHandler? ConnectedPeripheralChanged;

    public BluetoothManagementPeripheralsHandler(IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _sheetManager = sheetManager;
    }

    public int CurrentlyConnectedDevicesCount => CurrentlyConnectedDevices.Count;

    /// <summary>
    /// True only for the three listed product types, which get the two-connection limit in
    /// UpdateConnectionAsync; a null product gives false.
    /// </summary>
    private bool IsCalranexOrElevenEarbuds => _product?.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950) == true ||
                                           _product?.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS) == true ||
                                           _product?.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven) == true;

    /// <summary>
    /// Counts connected entries in the cached _deviceList, so it is only as current as the last
    /// fetch or status event.
    /// </summary>
    private int PeripheralConnectedCount => _deviceList.Count(x => x.IsConnected);

    public void SupplyWithProduct(IProduct? product)
    {
        _product = product;

        if (_product is IPlayProduct playProduct &&
            playProduct.Peripherals is PlayPeripheralDeviceManager deviceManager)
        {
            // Removing before adding keeps a single subscription when the same product is supplied
            // more than once.
            deviceManager.PlayCurrentPeripheralStatusChanged -= OnPeripheralStatusChanged;
            deviceManager.PlayCurrentPeripheralStatusChanged += OnPeripheralStatusChanged;
        }
    }

    public void CleanUp()
    {
        if (_product is IPlayProduct playProduct &&
            playProduct.Peripherals is PlayPeripheralDeviceManager deviceManager)
        {
            deviceManager.PlayCurrentPeripheralStatusChanged -= OnPeripheralStatusChanged;
        }
    }

    /// <summary>
    /// The loading state covers only the optional fetch; without forceDeviceListUpdate the cached
    /// list is shown as is, so an empty cache shows nothing.
    /// </summary>
    public async Task InitiateDisplayingPeripheralsInLoadingScopeAsync(bool forceDeviceListUpdate = false)
    {
        _appManagers.AppLoader.SetLoadingState(PageLoadingState.Load(), "BluetoothManagementPeripheralsHandler");

        if (forceDeviceListUpdate)
        {
            _deviceList = await GetListOfPeripheralsAsync();
        }

        _appManagers.AppLoader.SetLoadingState(PageLoadingState.Stop(), "BluetoothManagementPeripheralsHandler");

        if (_deviceList.Any())
        {
            // A list of exactly one entry whose Index is -1 shows no sheet; any other non-empty
            // list does.
            if (!(_deviceList.Count == 1 && _deviceList[0].Index == -1))
            {
                // A new collection is made for each display, and later status events update this
                // one.
                _sheetItems = new DispatchedObservableCollection<ActionCellBaseViewModel>(GenerateViewModelForEachPeripheral(_deviceList));

                var buttonContainerViewModel = new BaseButtonContainerViewModel();
                buttonContainerViewModel.UseSecondaryButton(FeatureResources.GeneralMoreSettings, new RelayCommand(NavigateToBluetoothManagementForPeripherals));

                var listSheetModel = new UpdatableListSheetModel(FeatureResources.DeviceHistoryTitle,
                    FeatureResources.GeneralConnectSlashDisconnectDevices,
                    _sheetItems,
                    baseButtonContainerViewModel: buttonContainerViewModel);

                await _sheetManager.DisplayUpdatableListSheetAsync(listSheetModel);
            }
        }
    }

    /// <summary>
    /// Refreshes the cache without showing anything; the fetch also updates
    /// CurrentlyConnectedDevices and raises ConnectedPeripheralChanged.
    /// </summary>
    public async Task UpdatePeripheralsListAsync()
    {
        _deviceList.Clear();
        _deviceList = await GetListOfPeripheralsAsync();
    }

    private void UpdateConnectedPeripheral(List<PeripheralResult> peripherals)
    {
        // ToList takes a snapshot, so later additions to or removals from peripherals don't change
        // which devices this list holds.
        CurrentlyConnectedDevices = peripherals.Where(x => x.IsConnected).ToList();
        ConnectedPeripheralChanged?.Invoke(this, EventArgs.Empty);
    }

    private async Task<List<PeripheralResult>> GetListOfPeripheralsAsync()
    {
        var peripheralManager = GetPeripheralManagerIfAny();

        if (peripheralManager is not null)
        {
            // A null result is treated as an empty list, which still raises
            // ConnectedPeripheralChanged with no connected devices.
            var peripherals = await peripheralManager.GetListOfPeriphalsAsync() ?? [];
            UpdateConnectedPeripheral(peripherals);
            return peripherals;
        }

        // Without a manager the user sees an error notification and callers get an empty list,
        // while CurrentlyConnectedDevices is left as it was.
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.BluetoothManagementForPeripheralNoneAvailable, NotificationType.Error));

        return [];
    }

    private async void OnPeripheralStatusChanged(object sender, PeripheralsData data)
    {
        try
        {
            // A count mismatch means devices were added or removed, so the list and rows are
            // rebuilt before the per-index update; the rows are refilled in place so a sheet on
            // screen shows them.
            if (data.NumberOfDevices != _deviceList.Count)
            {
                _logger.Info($"Device list has changing, we refresh it (current devices count: {_deviceList.Count}, new count: {data.NumberOfDevices})");
                _deviceList = await GetListOfPeripheralsAsync();
                _sheetItems.ClearOnUI();
                _sheetItems.AddRangeOnUI(GenerateViewModelForEachPeripheral(_deviceList));
            }

            // Rows that are not switches map to null and are skipped by the null-conditional
            // lookup below.
            IEnumerable<SwitchActionCellViewModel?> models = _sheetItems.Select(x => x as SwitchActionCellViewModel);

            for (int i = 0; i < data.NumberOfDevices; i++)
            {
                // Finds the row whose Id equals the device index; for example, index 2 matches the
                // row built from the peripheral with Index 2.
                var model = models.FirstOrDefault(x => x?.Id?.Equals(i.ToString()) is true);

                if (model is not null)
                {
                    // CurrentConnectedDevices holds indices: with NumberOfDevices 3 and connected
                    // {0, 2}, rows 0 and 2 turn on and row 1 off. _deviceList[i] assumes list
                    // position i holds the device with Index i.
                    bool value = data.CurrentConnectedDevices.Contains(i);
                    _deviceList[i].DeviceHistoryStatus = value ? DeviceHistoryStatusEnum.Connected : DeviceHistoryStatusEnum.NotConnected;
                    model.SetValueWithoutInvokingChanges(value);
                }
            }

            // Runs after every event, even when no row matched, so listeners get
            // ConnectedPeripheralChanged each time.
            UpdateConnectedPeripheral(_deviceList);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Error while refreshing peripheral list");
        }
    }

    private List<ActionCellBaseViewModel> GenerateViewModelForEachPeripheral(List<PeripheralResult> listOfPeripherals)
    {
        var viewModels = new List<ActionCellBaseViewModel>();

        foreach (var peripheral in listOfPeripherals)
        {
            // The switch starts from IsConnected, and ItemData keeps the peripheral so CellToggled
            // can act on it.
            var switchAction = new SwitchActionCellViewModel(peripheral.FriendlyName, peripheral.IsConnected);
            switchAction.Id = peripheral.Index.ToString();
            switchAction.ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(CellToggled);
            switchAction.ItemData = peripheral;
            viewModels.Add(switchAction);
        }

        return viewModels;
    }

    private async void CellToggled(SwitchActionCellViewModel viewModel)
    {
        if (viewModel.ItemData is not PeripheralResult peripheralResult)
        {
            return;
        }

        // Value already holds the requested state, so on means Connect and off means Disconnect.
        // The switch stays disabled until the request ends so it can't be flipped again
        // mid-request.
        viewModel.IsEnabled = false;

        if (!await UpdateConnectionAsync(peripheralResult, viewModel.Value ? DeviceHistoryActionsEnum.Connect : DeviceHistoryActionsEnum.Disconnect))
        {
            // On any false result, including the connection limit or a missing manager, the switch
            // is put back to its earlier state.
            viewModel.RevertValueIfFailedWithoutInvokingChanges();
        }

        viewModel.IsEnabled = true;
    }

    private async Task<bool> UpdateConnectionAsync(PeripheralResult peripheralResult, DeviceHistoryActionsEnum action)
    {
        var peripheralManager = GetPeripheralManagerIfAny();

        if (peripheralManager is not null)
        {
            // For these products a third connection is refused: with two entries already
            // connected, Connect returns false before the device is contacted. Disconnects are
            // never blocked.
            if (IsCalranexOrElevenEarbuds && action == DeviceHistoryActionsEnum.Connect && PeripheralConnectedCount >= 2)
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.MaximumNumberOfConnectedDevicesReached, NotificationType.Error));

                return false;
            }

            var success = await peripheralManager.UpdatePeripheralAsync(peripheralResult.Index, action);

            if (success)
            {
                // The cached status changes only on success, so PeripheralConnectedCount reflects
                // it; the notification wording follows the new status and inserts FriendlyName.
                peripheralResult.DeviceHistoryStatus = action == DeviceHistoryActionsEnum.Connect ? DeviceHistoryStatusEnum.Connected : DeviceHistoryStatusEnum.NotConnected;

                var notification = new NotificationMessage(peripheralResult.DeviceHistoryStatus == DeviceHistoryStatusEnum.Connected
                    ? FeatureResources.BluetoothManagementForPeripheralSuccessfullyConnected.SafeFormat(peripheralResult.FriendlyName)
                    : FeatureResources.BluetoothManagementForPeripheralSuccessfullyDisconnected.SafeFormat(peripheralResult.FriendlyName),
                    NotificationType.Success);
                _appServices.Notification.ShowNotification(notification);
            }
            else
            {
                _logger.Error("There was an error updating bluetooth source connections");

                var notification = new NotificationMessage(FeatureResources.GeneralAnErrorOccuredPleaseTryAgain, NotificationType.Error);
                _appServices.Notification.ShowNotification(notification);
            }

            return success;
        }

        // No manager means nothing was attempted and no notification is shown here.
        return false;
    }

    private IPeripheralDeviceManager? GetPeripheralManagerIfAny()
    {
        // Only IPortableProduct instances yield a manager; any other product, or none, gives null.
        if (_product is IPortableProduct portableProduct)
        {
            return portableProduct.Peripherals;
        }

        return null;
    }

    private void NavigateToBluetoothManagementForPeripherals()
    {
        if (_product is not null)
        {
            // Navigation is keyed by the product's JabberId.
            _appServices.Navigation.NavigateToBluetoothManagementForPeripherals(_product.ProductInfo.JabberId);
        }
        else
        {
            _logger.Error($"There was no product, so navigation to bluetooth management never happened");
        }
    }
}
