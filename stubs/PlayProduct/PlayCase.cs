// Part of the Play device stand-in: the charging case of Play earbuds (registered with them, `case=SERIAL`),
// a BLE peripheral that advertises the brand tag 03 01, the case's product id and its serial, and offers the
// case's factory service (its software version; write the serial: CE 1B 04 and the serial's hex value; reset: CE 23, then it restarts
// and advertises its new serial) and the battery service 0x180F.
using System.Security.Cryptography;
using System.Text;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Peripherals;

namespace PlayProduct;

public sealed class PlayCase
{
    public static readonly Guid FactoryService = Guid.Parse("e093f3b5-00a3-a9e5-9eca-40006e0edc24");
    public static readonly Guid FactoryCommand = Guid.Parse("e093f3b5-00a3-a9e5-9eca-40016e0edc24");

    private readonly int _productId;
    private string _written;

    public PlayCase(int productId, string serial)
    {
        _productId = productId;
        Serial = serial;
        Peripheral = new Peripheral(new Guid(MD5.HashData(Encoding.UTF8.GetBytes("ble:case:" + serial))), "Case");
        Advertise();
        var factory = Peripheral.AddService(FactoryService);
        factory.AddCharacteristic(FactoryCommand, CharacteristicPropertyType.Write | CharacteristicPropertyType.WriteWithoutResponse).WriteHandler = OnFactoryCommand;
        // Its software version, a byte a part (01.00.00).
        factory.AddCharacteristic(Guid.Parse("e093f3b5-00a3-a9e5-9eca-40046e0edc24"), CharacteristicPropertyType.Read, [1, 0, 0]);
        Peripheral.AddService(Guid.Parse("0000180f-0000-1000-8000-00805f9b34fb")).AddCharacteristic(Guid.Parse("00002a19-0000-1000-8000-00805f9b34fb"), CharacteristicPropertyType.Read, [60]);
    }

    /// <summary>The serial it advertises.</summary>
    public string Serial { get; private set; }

    public Peripheral Peripheral { get; }

    private void Advertise()
    {
        Peripheral.AdvertisementRecords.Clear();
        byte[] manufacturerData = [0x03, 0x01, (byte)(_productId >> 8), (byte)_productId, .. Encoding.ASCII.GetBytes(Serial)];
        Peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.ManufacturerSpecificData, manufacturerData));
        Peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.CompleteLocalName, Encoding.UTF8.GetBytes("Case")));
    }

    /// <summary>A serial written is kept; on reset the case restarts: the link drops and it advertises the serial written.</summary>
    private int OnFactoryCommand(byte[] data)
    {
        switch (data)
        {
            case [0xCE, 0x1B, 0x04, .. var serial]:
                _written = Convert.ToHexString(serial).PadLeft(8, '0');
                return 0;
            case [0xCE, 0x23]:
                Serial = _written ?? Serial;
                _ = Task.Delay(500).ContinueWith(_ =>
                {
                    Peripheral.DropConnection("rebooting");
                    Advertise();
                });
                return 0;
            default:
                return 0x0E;
        }
    }
}
