/*
 * Runs a page that lists a portable product's Bluetooth peripherals as cells in a connected and a
 * disconnected collection, and lets the user connect, disconnect, remove or pair them. On view
 * initialization the product is resolved from the JabberIdKey parameter, its peripheral list is
 * fetched and each entry becomes a cell in the collection for its status. Load and unload attach
 * and detach a reachability handler and, when the peripheral manager is a
 * PlayPeripheralDeviceManager, a status handler that moves cells between the collections. Tapping
 * a cell stores that peripheral in _selectedPeripheral and opens a sheet whose buttons act on it
 * through UpdateCellAsync, which sends the action to the product and then moves or drops the cell.
 * Cells and peripherals are matched by Id, the peripheral's Index as a string.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.DeviceHistory;
using OneApp.Core.Models.Product.Peripheral;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Play.Api.Peripherals;
using OneApp.Play.Interfaces;
using OneApp.Play.Managers.Peripherals;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static OneApp.PageModels.ProductControl.BluetoothManagement.BluetoothManagementForPeripheralsViewModel;

namespace OneApp.PageModels.ProductControl.BluetoothManagement;

public class BluetoothManagementForPeripheralsViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key whose value is looked up with the product list to find the product
    /// this page manages.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    /// <summary>
    /// ConnectOrDisconnectPeripheral checks peripheral names against this adapter name; a connected
    /// peripheral whose name contains it is not disconnected from this page, and a failure
    /// notification is shown instead.
    /// </summary>
    private const string DongleName = "Calranex 700 USB Adapter";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BluetoothManagementForPeripheralsViewModel));
    private readonly IAppServices _appServices;
    private readonly ISheetManager _sheetManager;
    private readonly IProductList _productList;
    private readonly INotificationManager _notificationManager;

    private IPortableProduct? _portableProduct;
    /// <summary>
    /// Latest known peripherals for the product; filled on initialization and replaced wholesale by
    /// each status push.
    /// </summary>
    private List<PeripheralResult> _listOfPeripheralsForProduct;

    /// <summary>
    /// Set when a peripheral's sheet opens so the sheet's button commands and the removal prompt
    /// know which device they act on; PostNotificationOnChange clears it.
    /// </summary>
    private PeripheralResult? _selectedPeripheral;

    public BluetoothManagementForPeripheralsViewModel(
        IAppServices appServices,
        ISheetManager sheetManager,
        IProductList productList,
        INotificationManager notificationManager)
    {
        PageTitle = FeatureResources.GeneralBluetooth;
        _appServices = appServices;
        _sheetManager = sheetManager;
        _productList = productList;
        _notificationManager = notificationManager;

        ListOfConnectedDevices = new DispatchedObservableCollection<CommandActionCellViewModel>();
        ListOfDisconnectedDevices = new DispatchedObservableCollection<CommandActionCellViewModel>();

        _listOfPeripheralsForProduct = new();
        // The footer's primary button opens the pairing guide; OnReachabilityChanged enables and
        // disables it together with the cells.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralPairNewDevice, new RelayCommand(PairNewDevice));
    }

    /// <summary>
    /// UpdateCellAsync maps each option to a DeviceHistoryActionsEnum and to the collection a moved
    /// cell goes to.
    /// </summary>
    internal enum BluetoothManagementUpdateOptions
    {
        Remove,
        Disconnect,
        Connect
    }

    public DispatchedObservableCollection<CommandActionCellViewModel> ListOfConnectedDevices { get; private set; }

    public DispatchedObservableCollection<CommandActionCellViewModel> ListOfDisconnectedDevices { get; private set; }

    /// <summary>
    /// Play products get different sheet texts, a removal prompt, a limit of two connected devices
    /// and no Remove button on connected devices.
    /// </summary>
    private bool IsPlayProduct => _portableProduct is IPlayProduct;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The dictionary indexer throws KeyNotFoundException when the key is absent; the null
        // check below only handles a key that is present with a null value.
        var jabberId = parameters[JabberIdKey];
        if (jabberId != null)
        {
            using (PageLoader.CreateLoadingScope())
            {
                // The as cast gives null when the resolved product is not an IPortableProduct; the
                // peripheral list then stays empty and both collections stay empty.
                _portableProduct = _productList.ResolveByJabberId(jabberId) as IPortableProduct;
                if (_portableProduct?.Peripherals != null)
                {
                    _listOfPeripheralsForProduct = await _portableProduct.Peripherals.GetListOfPeriphalsAsync();
                }
            }
        }
        else
        {
            _logger.Error("PortableProduct is empty");
        }

        // Runs whether or not a product was found, so with nothing resolved the page shows two
        // empty collections.
        SetConnectedAndDisconnectedCollectionsForDevices();

        await base.OnViewInitializedAsync(parameters);
    }

    /// <summary>
    /// Subscriptions depend on _portableProduct set during initialization; only a
    /// PlayPeripheralDeviceManager supplies status pushes, so other products only get reachability
    /// updates.
    /// </summary>
    protected override Task OnDerivedLoadAsync()
    {
        if(_portableProduct != null)
        {
            if (_portableProduct.Peripherals is PlayPeripheralDeviceManager playPeripherals)
            {
                playPeripherals.PlayCurrentPeripheralStatusChanged += OnPeripheralsStatusChanged;
            }

            _portableProduct.IsReachableChanged += OnReachabilityChanged;
        }

        return base.OnDerivedLoadAsync();
    }

    /// <summary>
    /// Removes exactly the handlers added in OnDerivedLoadAsync, so no events reach this view model
    /// after unload.
    /// </summary>
    protected override Task OnDerivedUnloadAsync()
    {
        if (_portableProduct != null)
        {
            if (_portableProduct.Peripherals is PlayPeripheralDeviceManager playPeripherals)
            {
                playPeripherals.PlayCurrentPeripheralStatusChanged -= OnPeripheralsStatusChanged;
            }

            _portableProduct.IsReachableChanged -= OnReachabilityChanged;
        }

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// A null or unreachable product disables every cell in both collections and the footer button;
    /// becoming reachable enables them all again.
    /// </summary>
    private void OnReachabilityChanged(object? sender, Core.Events.ProductEventArgs e)
    {
        if (_portableProduct != null &&_portableProduct.IsReachable)
        {
            foreach (var connectedDevice in ListOfConnectedDevices)
            {
                connectedDevice.IsEnabled = true;
            }

            foreach (var disconnectedDevice in ListOfDisconnectedDevices)
            {
                disconnectedDevice.IsEnabled = true;
            }

            FooterViewModel.Primary.IsEnabled = true;
        }
        else
        {
            foreach (var connectedDevice in ListOfConnectedDevices)
            {
                connectedDevice.IsEnabled = false;
            }

            foreach (var disconnectedDevice in ListOfDisconnectedDevices)
            {
                disconnectedDevice.IsEnabled = false;
            }

            FooterViewModel.Primary.IsEnabled = false;
        }
    }

    /// <summary>
    /// The loading scope is disposed when the method returns; the stored list is replaced only
    /// after UpdateUI has compared the new states with the current cells.
    /// </summary>
    private void OnPeripheralsStatusChanged(object? sender, PeripheralsData data)
    {
        using var _ = PageLoader.CreateLoadingScope();
        List<PeripheralResult> listOfUpdatedDevices = ConvertToResults(data);
        UpdateUI(listOfUpdatedDevices);
        _listOfPeripheralsForProduct = listOfUpdatedDevices;
    }

    /// <summary>
    /// For each reported device, GetListMatchingPeripheralConnectionState gives the collection for
    /// its reported state; if its cell is already there nothing changes. Example: device Index 3
    /// reported connected with cell "3" in the disconnected list, so that cell is removed and a new
    /// cell for the connected state is added to the connected list.
    /// </summary>
    private void UpdateUI(List<PeripheralResult> devices)
    {
        foreach (var device in devices)
        {
            var oldList = GetListMatchingPeripheralConnectionState(device);
            var cellViewModelForDevice = GetCurrentSelectedCellViewModel(device, oldList);

            // The cell is found in the opposite list and removed; a new cell built for the reported
            // state is added to the matching list. A device without any cell is not added, so new
            // devices appear only on the next page load.
            if (device.IsConnected && cellViewModelForDevice == null)
            {
                cellViewModelForDevice = GetCurrentSelectedCellViewModel(device, ListOfDisconnectedDevices);
                if (cellViewModelForDevice != null)
                {
                    ListOfDisconnectedDevices.RemoveOnUI(cellViewModelForDevice);
                    var connectedCell = CreateCell(device);
                    // Copies the old cell's enabled flag so a page disabled by lost reachability
                    // stays disabled after the move.
                    connectedCell.IsEnabled = cellViewModelForDevice.IsEnabled;
                    ListOfConnectedDevices.AddOnUI(connectedCell);
                }
            }
            else if (!device.IsConnected && cellViewModelForDevice == null)
            {
                cellViewModelForDevice = GetCurrentSelectedCellViewModel(device, ListOfConnectedDevices);
                if (cellViewModelForDevice != null)
                {
                    ListOfConnectedDevices.RemoveOnUI(cellViewModelForDevice);
                    var disconnectedCell = CreateCell(device);
                    disconnectedCell.IsEnabled = cellViewModelForDevice.IsEnabled;
                    ListOfDisconnectedDevices.AddOnUI(disconnectedCell);
                }
            }
        }
    }

    /// <summary>
    /// Builds one result per name, using the position in ListOfDevices as the Index. Example:
    /// NumberOfDevices 3, names A, B, C and CurrentConnectedDevices containing 1 give B as Connect
    /// and A and C as Disconnect, with indexes 0, 1 and 2.
    /// </summary>
    private List<PeripheralResult> ConvertToResults(PeripheralsData data)
    {
        var list = new List<PeripheralResult>();
        if (data.NumberOfDevices != data.ListOfDevices.Count)
        {
            _logger.Error("Amount of devices does not match list of friendly names");
            // A count mismatch returns an empty list, so UpdateUI changes no cells while the
            // stored peripheral list becomes empty.
            return list;
        }

        //currentConnectedDevices is using int to identify device not in string. When new strings 
        //is added this needs to be updated 
        for (int i = 0; i < data.NumberOfDevices; i++)
        {
            var deviceStatus = data.CurrentConnectedDevices.Contains(i) ? DeviceHistoryStatusEnum.Connect : DeviceHistoryStatusEnum.Disconnect;
            var friendlyName = data.ListOfDevices[i];
            var result = new PeripheralResult(
                deviceStatus,
                i,
                friendlyName);
            list.Add(result);
        }

        return list;
    }

    /// <summary>
    /// The title offers removal for a connected device and connection otherwise; description texts
    /// are the removal texts for both states.
    /// </summary>
    private async void DisplaySheetForSelectedPeripheral(PeripheralResult device)
    {
        if (_portableProduct != null)
        {
            // Stored before the sheet opens because the sheet's button commands take no parameter
            // and read the peripheral from this field.
            _selectedPeripheral = device;

            string title = device.IsConnected ? FeatureResources.GeneralRemoveXXX_ProductName.SafeFormat(device.FriendlyName) : FeatureResources.GeneralConnectXXX_ProductName.SafeFormat(device.FriendlyName);
            string description = GetSheetDescriptionText(device);
            string metaDescription = GetSheetMetaDescriptionText(device);
            var buttonContainer = GetSheetButtonsContainer(device);


            // Temporary fix to model page for layout issues
            // Need single layout where spacing between button container and bottom of meta description is time responsive
            // Or perhaps static? Need design approval
            if (IsPlayProduct)
            {
                // Play products replace the state-based title with the plain device name and show
                // no descriptions.
                title = device.FriendlyName;
                description = string.Empty;
                metaDescription = string.Empty;
            }

            var model = new ListSheetModel(
                title,
                description,
                new(),
                buttonContainer,
                metaDescription);

            await _sheetManager.DisplayListSheetAsync(
                model);
        }
    }

    private void PairNewDevice()
    {
        if (_portableProduct != null)
        {
            // Opens the Bluetooth pairing guide for the product; without a resolved product the
            // footer button does nothing.
            _appServices.Navigation.NavigateToProductSupportBluetoothPairing(_portableProduct.ProductInfo, ProductGuideType.Bluetooth);
        }
    }

    /// <summary>
    /// An entry whose status is neither Connect nor Disconnect still gets a cell built, but it is
    /// added to neither collection.
    /// </summary>
    private void SetConnectedAndDisconnectedCollectionsForDevices()
    {
        foreach (var listItem in _listOfPeripheralsForProduct)
        {
            var cell = CreateCell(listItem);
            if (listItem.DeviceHistoryStatus == DeviceHistoryStatusEnum.Connect)
            {
                ListOfConnectedDevices.Add(cell);
            }
            else if (listItem.DeviceHistoryStatus == DeviceHistoryStatusEnum.Disconnect)
            {
                ListOfDisconnectedDevices.Add(cell);
            }
        }
    }

    /// <summary>
    /// The Id is the peripheral's Index as a string, which GetCurrentSelectedCellViewModel uses to
    /// find the cell; the cell starts enabled regardless of reachability.
    /// </summary>
    private CommandActionCellViewModel CreateCell(PeripheralResult device)
    {
        return new CommandActionCellViewModel(
            title: device.FriendlyName,
            command: new RelayCommand<PeripheralResult>(DisplaySheetForSelectedPeripheral),
            rightImage: ImageType.BluetoothIcon,
            null,
            null,
            device,
            false,
            null,
            null,
            null,
            isEnabled: true)
        { Id = device.Index.ToString() };
    }

    private void ShowDongleDisconnectionNotification()
    {
        _notificationManager.ShowNotification(new NotificationMessage(
            message: FeatureResources.DongleDisconnectionMessage,
            type: NotificationType.FailureMessage));
    }

    /// <summary>
    /// Runs from the sheet's primary button and acts on _selectedPeripheral: connected devices are
    /// disconnected, others are connected, and the result is reported with a notification.
    /// </summary>
    private async void ConnectOrDisconnectPeripheral()
    {
        if (_selectedPeripheral != null)
        {
            // string.Contains here is a case-sensitive ordinal substring check against the adapter
            // name.
            if (_selectedPeripheral.FriendlyName.Contains(DongleName) && _selectedPeripheral.IsConnected)
            {
                ShowDongleDisconnectionNotification();
                return;
            }

            var list = GetListMatchingPeripheralConnectionState(_selectedPeripheral);
            if (list != null)
            {
                BluetoothManagementUpdateOptions option = _selectedPeripheral.IsConnected ? BluetoothManagementUpdateOptions.Disconnect : BluetoothManagementUpdateOptions.Connect;

                // With two connected cells on a Play product, a connect request shows a failure
                // notification and sends nothing to the product.
                if (IsPlayProduct && option == BluetoothManagementUpdateOptions.Connect && ListOfConnectedDevices.Count == 2)
                {
                    Unfinished.Tango.FUTURE("Is it the same for baldwin?");
                    Unfinished.Tango.FUTURE("This page should be redone using notification - if baldwin supports this");
                    _logger.Debug(() => $"Cannot connect another device, currently connected: {ListOfConnectedDevices.Count}");

                    _notificationManager.ShowNotification(new(
                        FeatureResources.MaximumNumberOfConnectedDevicesReached,
                        NotificationType.FailureMessage));
                    return;
                }

                bool didUpdate = await UpdateCellAsync(_selectedPeripheral, list, option);
                string notificationMessage = didUpdate
                    ? FeatureResources.GeneralXXXWasUpdatedSuccessfully.SafeFormat(_selectedPeripheral.FriendlyName)
                    : FeatureResources.GeneralAnErrorOccuredPleaseTryAgain;
                // The early returns above leave _selectedPeripheral set; only this call clears it.
                PostNotificationOnChange(didUpdate, notificationMessage);
            }
            else
            {
                _logger.Error("Nothing to connect or disconnect to");
            }
        }
    }

    /// <summary>
    /// Runs from the sheet's secondary button; a declined confirmation returns before anything is
    /// sent and leaves _selectedPeripheral set.
    /// </summary>
    private async void RemovePeripheral()
    {
        if (_selectedPeripheral != null)
        {
            var confirmed = await RequestConfirmRemovalAsync();
            if (!confirmed)
            {
                return;
            }

            var list = GetListMatchingPeripheralConnectionState(_selectedPeripheral);
            if (list != null)
            {
                var didUpdate = await UpdateCellAsync(_selectedPeripheral, list, BluetoothManagementUpdateOptions.Remove);
                _logger.Debug(() => $"Peripheral removed: {didUpdate}");
                string notificationMessage = didUpdate
                    ? FeatureResources.GeneralXXXWasRemovedSuccessfully.SafeFormat(_selectedPeripheral.FriendlyName)
                    : FeatureResources.GeneralAnErrorOccuredPleaseTryAgain;
                PostNotificationOnChange(didUpdate, notificationMessage);
            }
            else
            {
                _logger.Error("Nothing to remove");
            }
        }
    }

    /// <summary>
    /// Play products wait MinimumLoadingDurationInMs and then ask with a prompt built from the
    /// sheet texts, returning the user's choice; other products are treated as confirmed at once.
    /// </summary>
    private async Task<bool> RequestConfirmRemovalAsync()
    {
        Unfinished.Tango.FUTURE("Use the same logic for the baldwin products?");
        if (IsPlayProduct)
        {
            await Task.Delay(MinimumLoadingDurationInMs);

            var title = GetSheetDescriptionText(_selectedPeripheral);
            var description = GetSheetMetaDescriptionText(_selectedPeripheral);

            return await _appServices.Dialog.ShowPromptAsync(
                title,
                description,
                FeatureResources.GeneralRemove,
                FeatureResources.GeneralCancel);
        }

        return true;
    }

    /// <summary>
    /// Clears the selection before notifying, so a later sheet starts from a fresh selection.
    /// </summary>
    private void PostNotificationOnChange(bool didUpdate, string notificationMessage)
    {
        _selectedPeripheral = null;
        var notificationType = didUpdate ? NotificationType.SuccessMessage : NotificationType.FailureMessage;

        _notificationManager.ShowNotification(new NotificationMessage(
            notificationMessage,
            notificationType));
    }

    /// <summary>
    /// Always returns one of the two collections: the disconnected one when the peripheral is not
    /// connected, otherwise the connected one.
    /// </summary>
    private DispatchedObservableCollection<CommandActionCellViewModel>? GetListMatchingPeripheralConnectionState(PeripheralResult selectedPeripheral)
    {
        if (!selectedPeripheral.IsConnected)
        {
            return ListOfDisconnectedDevices;
        }
        return ListOfConnectedDevices;
    }

    /// <summary>
    /// Maps the option to an action and target collection, sends the action by Index through the
    /// product's peripheral manager, and only on success moves or drops the cell. Example:
    /// connected peripheral Index 2 with Disconnect removes cell "2" from the connected list, adds
    /// the same cell to the disconnected list and sets the peripheral's status to Disconnect.
    /// </summary>
    private async Task<bool> UpdateCellAsync(PeripheralResult selectedPeripheral, DispatchedObservableCollection<CommandActionCellViewModel> list, BluetoothManagementUpdateOptions option)
    {
        var product = _portableProduct;
        if (product != null)
        {
            var action = DeviceHistoryActionsEnum.Disconnect;
            // For Remove this placeholder collection is kept as the target and is never shown,
            // because removal only drops the cell.
            var listToUpdate = new DispatchedObservableCollection<CommandActionCellViewModel>();
            switch (option)
            {
                case BluetoothManagementUpdateOptions.Connect:
                    action = DeviceHistoryActionsEnum.Connect;
                    listToUpdate = ListOfConnectedDevices;
                    break;
                case BluetoothManagementUpdateOptions.Disconnect:
                    action = DeviceHistoryActionsEnum.Disconnect;
                    listToUpdate = ListOfDisconnectedDevices;
                    break;
                case BluetoothManagementUpdateOptions.Remove:
                    action = DeviceHistoryActionsEnum.Remove;
                    break;
            }

            var didUpdate = await product.Peripherals.UpdatePeripheralAsync(selectedPeripheral.Index, action);
            if (didUpdate)
            {
                // The cell is looked up in the collection for the peripheral's state before the
                // change, which the caller passes in.
                var cell = GetCurrentSelectedCellViewModel(selectedPeripheral, list);
                if (cell != null)
                {
                    if (action == DeviceHistoryActionsEnum.Remove)
                    {
                        list.Remove(cell);
                    }
                    else
                    {
                        // The same cell object is moved rather than rebuilt, so its enabled flag
                        // and Id are kept.
                        list.Remove(cell);
                        listToUpdate.Add(cell);

                        switch (action)
                        {
                            case DeviceHistoryActionsEnum.Disconnect:
                                // Updating the peripheral's status makes a later sheet and
                                // GetListMatchingPeripheralConnectionState reflect the new state.
                                selectedPeripheral.DeviceHistoryStatus = DeviceHistoryStatusEnum.Disconnect;
                                break;
                            case DeviceHistoryActionsEnum.Connect:
                                selectedPeripheral.DeviceHistoryStatus = DeviceHistoryStatusEnum.Connect;
                                break;
                        }
                    }
                }
            }

            // Reports the product's answer even when no matching cell was found to move.
            return didUpdate;
        }
        return false;
    }

    /// <summary>
    /// Linear search by Id; returns the first cell whose Id equals the Index string, or null.
    /// </summary>
    private CommandActionCellViewModel? GetCurrentSelectedCellViewModel(PeripheralResult selectedPeripheral, DispatchedObservableCollection<CommandActionCellViewModel> list)
    {
        return list.FirstOrDefault(x => x.Id == selectedPeripheral.Index.ToString());
    }

    /// <summary>
    /// Formats the removal title with the peripheral's name and the product's name; a null
    /// peripheral gives an empty string.
    /// </summary>
    private string GetSheetDescriptionText(PeripheralResult? peripheralResult)
    {
        if (peripheralResult != null)
        {
            var productFriendlyName = _portableProduct?.FriendlyName;
            return FeatureResources.BluetoothManagementForPeripheralRemoveInfoTitle.SafeFormat(peripheralResult.FriendlyName, productFriendlyName);
        }
        return string.Empty;
    }

    /// <summary>
    /// Formats the removal description with the peripheral's name; a null peripheral gives an empty
    /// string.
    /// </summary>
    private string GetSheetMetaDescriptionText(PeripheralResult? peripheralResult)
    {
        if (peripheralResult != null)
        {
            return FeatureResources.BluetoothManagementForPeripheralRemoveInfoDescription.SafeFormat(peripheralResult.FriendlyName);
        }
        return string.Empty;
    }

    /// <summary>
    /// The primary button is labelled Disconnect or Connect from the peripheral's current state and
    /// both labels run ConnectOrDisconnectPeripheral.
    /// </summary>
    private BaseButtonContainerViewModel GetSheetButtonsContainer(PeripheralResult peripheralResult)
    {
        var container = new BaseButtonContainerViewModel();

        container.UsePrimaryButton(
            text: peripheralResult.IsConnected ? FeatureResources.GeneralDisconnect : FeatureResources.GeneralConnect,
            command: new RelayCommand(ConnectOrDisconnectPeripheral));

        // Non-Play products always get the Remove button, whatever the connection state.
        var showRemove = true;

        // Do not allow removal of connected devices...
        // Temporary patch for baltic fake launch...
        // Needs to be overhauled to be synced with removal of 
        // connected devices etc.
        if (IsPlayProduct)
        {
            showRemove = !peripheralResult.IsConnected;
        }

        if(showRemove)
        {
            container.UseSecondaryButton(
                text: FeatureResources.GeneralRemove,
                command: new RelayCommand(RemovePeripheral));
        }

        return container;
    }
}
