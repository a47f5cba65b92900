using MozartBleSetup;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.ProductSetup;
using OneApp.Platforms.Android.Ble;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPlatforms.Models.Ble;
using OneApp.Tests.SharedPlatforms;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Peripherals;
using Xunit;

namespace OneApp.Tests.Mozart;

/// <summary>A connected-audio product's setup over BLE, against its BLE stand-in in the phone's range.</summary>
[Collection(PhoneRadio.Name)]
public class MozartBleSetupJobTests
{
    [Fact]
    public async Task TheProductInSetupListsItsNetworksAndJoinsTheOneGivenOverBle()
    {
        SetupDevices.Register(["type=1800", "serial=51700001", "name=Living_room", "networks=Home,Office"]);
        var device = SetupDevices.Devices.Last();
        try
        {
            var adapter = CrossBluetoothLE.Current.Adapter;
            IDevice seen = null;
            EventHandler<DeviceEventArgs> discovered = (_, e) => seen = e.Device.Id == device.Peripheral.Id ? e.Device : seen;
            adapter.DeviceDiscovered += discovered;
            adapter.ScanTimeout = 300;
            await adapter.StartScanningForDevicesAsync();
            adapter.DeviceDiscovered -= discovered;
            await adapter.ConnectToDeviceAsync(seen);
            var found = new BleProduct(seen, adapter, new RalvinexBleAdapter(new AndroidBleDisconnector()));
            found.ReadAdvertisementRecords();
            Assert.Equal("1800", found.BleAdvertisedTypeNumber);

            var product = new BleConnectedAudioProduct(found, PlatformType.Android, new RalvinexBleAdapter(new AndroidBleDisconnector()));
            await product.InitializeAsync();
            var networks = await product.ReadWifiListAsync();
            Assert.Equal(["Home", "Office"], networks.WifiList.Select(n => n.Ssid));

            Assert.True(await product.ConfigureAsync(new WifiNetworkConfiguration { Ssid = "Home", Password = "secret" }, false));
            Assert.Equal(WifiConnectionStatus.Connected, product.IsWifiConnected().Id);
            Assert.Equal("Home", device.JoinedNetwork);
        }
        finally
        {
            PeripheralRegistry.Unregister(device.Peripheral);
        }
    }
}
