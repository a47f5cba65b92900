using OneApp.Application.Factories;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Platforms.Android.Ble;
using OneApp.Platforms.Android.DFU;
using OneApp.Services;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Interfaces;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Xunit;

namespace OneApp.Tests.SharedPlatforms;

/// <summary>The phone's one radio: the tests with BLE device stand-ins in range take turns.</summary>
[CollectionDefinition(Name)]
public class PhoneRadio
{
    public const string Name = "Phone radio";

    /// <summary>
    /// As the app meets a BLE product: the cloud's product type (after sign-in) gives the app's type its
    /// type numbers, a scan frame sees the peripheral's advertisement, the app connects to the device found
    /// and its portable-audio factory makes the product of the advertised kind.
    /// </summary>
    public static async Task<(BleProduct Found, IBlePortableAudioProduct Product)> FindAndConnectAsync(Guid peripheral, Guid cloudId, int typeNumber)
    {
        ProductTypeFactory.AddCloudInformation([new ProductTypeInfo { Id = cloudId.ToString("N"), Name = typeNumber.ToString(), IsPublic = true, TypeNumbers = [typeNumber] }]);
        var adapter = CrossBluetoothLE.Current.Adapter;
        IDevice seen = null;
        EventHandler<DeviceEventArgs> discovered = (_, e) => seen = e.Device.Id == peripheral ? e.Device : seen;
        adapter.DeviceDiscovered += discovered;
        adapter.ScanTimeout = 300;
        await adapter.StartScanningForDevicesAsync();
        adapter.DeviceDiscovered -= discovered;
        await adapter.ConnectToDeviceAsync(seen);
        var found = new BleProduct(seen, adapter, new RalvinexBleAdapter(new AndroidBleDisconnector()));
        found.ReadAdvertisementRecords();
        var factory = new BlePortableAudioFactory(new TinyMessengerHub(), new CoreDeviceInformation(PlatformType.Android, AppDeviceType.Phone, new Version(14, 0), false),
            characteristic => new AndroidBleDataSender(characteristic), new RalvinexBleAdapter(new AndroidBleDisconnector()));
        return (found, factory.Create(found));
    }
}
