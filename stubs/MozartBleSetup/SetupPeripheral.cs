// Device stand-in for a connected-audio (Mozart) product's BLE side during setup: Wi-Fi provisioning
// over BLE. Registered by the host (ONEAPP_HOST_BLE_DEVICES = "path/MozartBleSetup.dll type=1800
// serial=… name=… version=… id=… networks=Home,Office"; '_' in a name reads as a space). It advertises
// 03 01 <state> <type number>, its name (the friendly name, with the serial) and offers the setup
// service: Version, Key (its RSA public key, PEM), Offset (the app writes -1, then 0, 1, … to page the
// network list), Wifi (the page of the list's JSON at that offset), Connect (the Wi-Fi credentials as JSON
// {"s","p"}, encrypted with the key) and Status (the connection's JSON {"id","msg","ip"}, notified), and
// Device Information 0x180A. It joins a network it lists; the state byte then says connected with internet.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Peripherals;

namespace MozartBleSetup;

public static class SetupDevices
{
    public static List<SetupPeripheral> Devices { get; } = new();

    /// <summary>The first device registered.</summary>
    public static SetupPeripheral First => Devices.FirstOrDefault();

    /// <summary>The host's entry point: registers the product in setup with the radio.</summary>
    public static void Register(string[] args)
    {
        var options = args.Select(a => a.Split('=', 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1].Replace('_', ' ') : "");
        var serial = options.GetValueOrDefault("serial", "50000001");
        var id = options.TryGetValue("id", out var given) ? Guid.Parse(given) : new Guid(MD5.HashData(Encoding.UTF8.GetBytes("ble:" + serial)));
        var device = new SetupPeripheral(id, options.GetValueOrDefault("name", "Living room") + " " + serial, int.Parse(options.GetValueOrDefault("type", "1800")), serial,
            options.GetValueOrDefault("version", "1.0.0"), options.GetValueOrDefault("networks", "Home,Office").Split(','));
        Devices.Add(device);
        PeripheralRegistry.Register(device.Peripheral);
    }
}

public sealed class SetupPeripheral
{
    private static Guid Setup(int n) => Guid.Parse($"4f0a000{n}-6b5e-4c1d-9a3b-2c1e0d0a0b00");
    private const int PageSize = 512;
    private readonly RSA _key = RSA.Create(2048);
    private readonly string[] _networks;
    private readonly int _typeNumber;
    private readonly PeripheralCharacteristic _wifi, _status;
    private int _offset = -1;

    public SetupPeripheral(Guid id, string name, int typeNumber, string serial, string version, string[] networks)
    {
        _networks = networks;
        _typeNumber = typeNumber;
        Peripheral = new Peripheral(id, name);
        Advertise(0x00);
        Peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.CompleteLocalName, Encoding.UTF8.GetBytes(name)));

        const CharacteristicPropertyType readWrite = CharacteristicPropertyType.Read | CharacteristicPropertyType.Write;
        var setup = Peripheral.AddService(Guid.Parse("4f0a0000-6b5e-4c1d-9a3b-2c1e0d0a0b00"));
        setup.AddCharacteristic(Setup(1), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(version));
        _wifi = setup.AddCharacteristic(Setup(2), CharacteristicPropertyType.Read, []);
        _status = setup.AddCharacteristic(Setup(3), CharacteristicPropertyType.Read | CharacteristicPropertyType.Notify, Status("Idle", "", ""));
        setup.AddCharacteristic(Setup(4), readWrite).WriteHandler = OnConnect;
        setup.AddCharacteristic(Setup(5), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(_key.ExportSubjectPublicKeyInfoPem()));
        setup.AddCharacteristic(Setup(6), readWrite).WriteHandler = OnOffset;

        var information = Peripheral.AddService(Guid.Parse("0000180a-0000-1000-8000-00805f9b34fb"));
        information.AddCharacteristic(Guid.Parse("00002a24-0000-1000-8000-00805f9b34fb"), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(typeNumber.ToString(CultureInfo.InvariantCulture)));
        information.AddCharacteristic(Guid.Parse("00002a25-0000-1000-8000-00805f9b34fb"), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(serial));
        information.AddCharacteristic(Guid.Parse("00002a26-0000-1000-8000-00805f9b34fb"), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(version));
    }

    public Peripheral Peripheral { get; }

    /// <summary>The network joined, or null.</summary>
    public string JoinedNetwork { get; private set; }

    private string NetworkList => JsonSerializer.Serialize(new { WifiList = _networks.Select((ssid, i) => new { ssid, bssid = $"02:00:00:00:00:{i:X2}" }) });

    /// <summary>Manufacturer data: the brand tag, the state byte (low nibble connection, 0x10 internet) and the type number.</summary>
    private void Advertise(byte state)
    {
        Peripheral.AdvertisementRecords.RemoveAll(r => r.Type == AdvertisementRecordType.ManufacturerSpecificData);
        Peripheral.AdvertisementRecords.Insert(0, new AdvertisementRecord(AdvertisementRecordType.ManufacturerSpecificData, [0x03, 0x01, state, (byte)(_typeNumber >> 8), (byte)_typeNumber]));
    }

    private static byte[] Status(string id, string message, string ip) => Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { id, msg = message, ip }));

    /// <summary>-1 ends (or starts) a reading; 0, 1, … pick the page of the network list the Wifi characteristic returns.</summary>
    private int OnOffset(byte[] data)
    {
        _offset = int.Parse(Encoding.UTF8.GetString(data), CultureInfo.InvariantCulture);
        var list = Encoding.UTF8.GetBytes(JoinedNetwork is null ? NetworkList : "Unavailable");
        _wifi.Value = _offset < 0 || _offset * PageSize >= list.Length ? [] : list.Skip(_offset * PageSize).Take(PageSize).ToArray();
        return 0;
    }

    /// <summary>The credentials, decrypted with the product's key: a listed network is joined.</summary>
    private int OnConnect(byte[] data)
    {
        JsonElement credentials;
        try
        {
            credentials = JsonDocument.Parse(_key.Decrypt(data, RSAEncryptionPadding.Pkcs1)).RootElement;
        }
        catch (Exception)
        {
            _status.Notify(Status("JsonError", "The credentials could not be read", ""));
            return 0;
        }

        var ssid = credentials.GetProperty("s").GetString();
        _status.Notify(Status("Connecting", ssid, ""));
        if (!_networks.Contains(ssid))
        {
            _status.Notify(Status("NetworkNotFound", ssid, ""));
            return 0;
        }

        JoinedNetwork = ssid;
        Advertise(0x12);
        _status.Notify(Status("Connected", ssid, "127.0.0.3"));
        return 0;
    }
}
