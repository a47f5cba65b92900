using OneApp.Application.Factories;
using OneApp.Core.Models.Product;
using OneApp.Platforms.Android.Ble;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Peripherals;
using Xunit;

namespace OneApp.Tests.SharedPlatforms;

[Collection(PhoneRadio.Name)]
public class AdvertisementReadingTests
{
    /// <summary>
    /// A connected-audio product in setup advertises 03 01, its state byte (0x10: internet) and its type
    /// number (1800 = 0x0708); read from byte 2 on, 0x1007 is a portable's product id (CA10mk2).
    /// </summary>
    [Fact]
    public async Task AConnectedAudioAdvertisementIsReadAsItsTypeNumberNotAsAPortableId()
    {
        ProductTypeFactory.AddCloudInformation([new ProductTypeInfo { Id = OneApp.Core.Models.CloudIds.Beolit17.ToString("N"), Name = "Lit 17", IsPublic = true, TypeNumbers = [1647] }]);
        var peripheral = new Peripheral(Guid.NewGuid(), "Living room");
        peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.ManufacturerSpecificData, [0x03, 0x01, 0x10, 0x07, 0x08]));
        PeripheralRegistry.Register(peripheral);
        try
        {
            var adapter = CrossBluetoothLE.Current.Adapter;
            IDevice seen = null;
            EventHandler<DeviceEventArgs> discovered = (_, e) => seen = e.Device.Id == peripheral.Id ? e.Device : seen;
            adapter.DeviceDiscovered += discovered;
            adapter.ScanTimeout = 300;
            await adapter.StartScanningForDevicesAsync();
            adapter.DeviceDiscovered -= discovered;

            var found = new BleProduct(seen, adapter, new RalvinexBleAdapter(new AndroidBleDisconnector()));
            found.ReadAdvertisementRecords();

            Assert.Equal("1800", found.BleAdvertisedTypeNumber);
            Assert.Null(found.OptionalAdvertisedProductType);
        }
        finally
        {
            PeripheralRegistry.Unregister(peripheral);
        }
    }
}
