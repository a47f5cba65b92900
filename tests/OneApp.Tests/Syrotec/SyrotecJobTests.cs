using OneApp.Application.Factories;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Platforms.Android.Ble;
using OneApp.Platforms.Android.DFU;
using OneApp.Services;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using OneApp.Syrotec;
using OneApp.Syrotec.Ble.Protocol;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Peripherals;
using SyrotecProduct;
using Xunit;

namespace OneApp.Tests.Syrotec;

/// <summary>
/// Headphone jobs against the Syrotec/Baldwin device stand-in, registered with the phone's radio as the host
/// does (ONEAPP_HOST_BLE_DEVICES): the app's BLE product found from the advertisement, connected and
/// initiated as its connection manager does, then asked through its own APIs.
/// </summary>
public class SyrotecJobTests
{
    /// <summary>The stand-in of the given serial in range, and the app's BLE product for it, initiated.</summary>
    private static async Task<(BaldwinPeripheral Device, SyrotecPortableAudioProduct Product)> ConnectAsync(string serial)
    {
        // As after sign-in: the cloud's product types give the app's types their type numbers.
        ProductTypeFactory.AddCloudInformation([new OneApp.Core.Models.Product.ProductTypeInfo { Id = OneApp.Core.Models.CloudIds.DE16.ToString("N"), Name = "DE16", IsPublic = true, TypeNumbers = [1650] }]);
        SyrotecDevice.Register(["type=DE16", "serial=" + serial, "name=Test_DE16", "version=1.0.0"]);
        var device = SyrotecDevice.Devices.Single(d => d.Serial == serial);
        var adapter = CrossBluetoothLE.Current.Adapter;
        // A scan frame sees its advertisement; the app connects to the device found.
        IDevice seen = null;
        EventHandler<DeviceEventArgs> discovered = (_, e) => seen = e.Device.Id == device.Peripheral.Id ? e.Device : seen;
        adapter.DeviceDiscovered += discovered;
        adapter.ScanTimeout = 300;
        await adapter.StartScanningForDevicesAsync();
        adapter.DeviceDiscovered -= discovered;
        await adapter.ConnectToDeviceAsync(seen);
        var found = new BlsolleDex(seen, adapter, new RalvinexBleAdapter(new AndroidBleDisconnector()));
        found.ReadAdvertisementRecords();
        var factory = new BlePortableAudioFactory(new TinyMessengerHub(), new CoreDeviceInformation(PlatformType.Android, AppDeviceType.Phone, new Version(14, 0), false),
            characteristic => new AndroidBleDataSender(characteristic), new RalvinexBleAdapter(new AndroidBleDisconnector()));
        var product = (SyrotecPortableAudioProduct)factory.Create(found);
        await product.PerformInitiationAsync();
        Assert.True(await product.PerformInitialCharacteristicReadsAsync());
        return (device, product);
    }

    private static void Leave(BaldwinPeripheral device)
    {
        foreach (var peripheral in SyrotecDevice.Devices.Where(d => d.Serial.StartsWith(device.Serial)).ToList())
        {
            PeripheralRegistry.Unregister(peripheral.Peripheral);
        }
    }

    [Fact]
    public async Task Job17_TheEarbudsFoundOverBleAreReadAsTheirTypeAndName()
    {
        var (device, product) = await ConnectAsync("31700001");
        try
        {
            Assert.Equal(OneApp.Core.Models.Product.Configurations.BaldwinProductTypesEnum.DE16, product.BaldwinProductType);
            Assert.Equal("31700001", product.Serial);
            Assert.Equal("Test DE16", product.FriendlyName);
        }
        finally
        {
            Leave(device);
        }
    }

    [Fact]
    public async Task Job18_VolumeSetOnTheEarbudsIsKeptAndReadBack()
    {
        var (device, product) = await ConnectAsync("31800001");
        try
        {
            Assert.True(await product.WriteVolumeAsync(23));
            Assert.Equal(23u, device.Device.State<volumeGetRspt>().Volume);
            Assert.Equal(23, await product.VolumeApi!.ReadVolumeFromProductAsync());
        }
        finally
        {
            Leave(device);
        }
    }
}
