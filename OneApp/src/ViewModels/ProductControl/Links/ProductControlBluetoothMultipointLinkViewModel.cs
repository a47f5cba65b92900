/*
 * Bluetooth link whose secondary text shows what is connected to the product: empty for no
 * devices, the device's friendly name for one, or a formatted device count for more. A peripherals
 * handler owned by this link gets the product on load and is cleaned up on unload, and its
 * connected-peripheral event rebuilds the text. Coming online refreshes the peripheral list before
 * rebuilding, and going offline clears the text. Tapping the link asks the handler to show the
 * peripherals list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Helpers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.Services;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlBluetoothMultipointLinkViewModel : ProductControlCommandLinkBaseViewModel
    {
        /// <summary>
        /// Created once per link from app-wide services. OnLoad and OnUnload pair SupplyWithProduct
        /// with CleanUp on it.
        /// </summary>
        private readonly BluetoothManagementPeripheralsHandler _bluetoothHandler;

        public ProductControlBluetoothMultipointLinkViewModel(IProduct product) : base(
            Strings.FeatureResources.GeneralBluetooth, product)
        {
            _bluetoothHandler = new BluetoothManagementPeripheralsHandler(
                ServiceHelper.GetService<IAppManagers>(),
                ServiceHelper.GetService<IAppServices>(),
                ServiceHelper.GetService<ISheetManager>());

            Command = new RelayCommand(Navigate);
        }

        public override void OnLoad()
        {
            _bluetoothHandler.SupplyWithProduct(Product);
            _bluetoothHandler.ConnectedPeripheralChanged += OnConnectedPeripheralChanged;

            base.OnLoad();
        }

        public override void OnUnload()
        {
            _bluetoothHandler.CleanUp();
            _bluetoothHandler.ConnectedPeripheralChanged -= OnConnectedPeripheralChanged;

            base.OnUnload();
        }

        public override async void OnProductChangedToOnline()
        {
            // The list refresh is awaited before the text is built, so the text reflects the
            // refreshed list.
            await UpdateConnectedPeripheralValueAsync();
        }

        public override void OnProductChangedToOffline()
        {
            InfoValue = string.Empty;
        }

        private async Task UpdateConnectedPeripheralValueAsync()
        {
            await _bluetoothHandler.UpdatePeripheralsListAsync();
            UpdateConnectedDeviceText();
        }

        private void UpdateConnectedDeviceText()
        {
            // Example: a count of 3 skips both branches and formats 3 into
            // GeneralDevicesWithNumber. A count of 1 whose first entry or name is null gives an
            // empty string.
            if (_bluetoothHandler.CurrentlyConnectedDevicesCount == 0)
            {
                InfoValue = string.Empty;
                return;
            }

            if (_bluetoothHandler.CurrentlyConnectedDevicesCount == 1)
            {
                InfoValue = _bluetoothHandler.CurrentlyConnectedDevices.First()?.FriendlyName ?? string.Empty;
            }
            else
            {
                InfoValue = Strings.FeatureResources.GeneralDevicesWithNumber.SafeFormat(_bluetoothHandler.CurrentlyConnectedDevicesCount);
            }
        }

        private void OnConnectedPeripheralChanged(object sender, EventArgs eventArgs)
        {
            UpdateConnectedDeviceText();
        }

        private async void Navigate()
        {
            await _bluetoothHandler.InitiateDisplayingPeripheralsInLoadingScopeAsync(false);
        }
    }
}
