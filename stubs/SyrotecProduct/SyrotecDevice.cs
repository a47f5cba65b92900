// Device stand-in for Syrotec/Baldwin headphones (DH14, Calranex980, DH5) or earbuds (DE16) with their charging case:
// BLE peripherals in the phone radio's range, registered by the host (ONEAPP_HOST_BLE_DEVICES =
// "path/SyrotecProduct.dll type=DE16|DH14|Calranex980|DH5 serial=… name=… version=… id=… case=… placed=ear|case|outside
// history=NAME[:connected],…"; a name's '_' reads as a
// space). Each advertises the brand tag 03 01, its product id and serial, and offers the Baldwin
// service: the control characteristic (framed protobuf requests in, answers and indications out),
// the data characteristic (software image) and the encrypted one read to bond.
using Plugin.BLE.Abstractions;
using Plugin.BLE.Peripherals;
using OneApp.Syrotec.Ble.Protocol;
using ProtoBuf;
using System.Security.Cryptography;
using System.Text;

namespace SyrotecProduct;

public static class SyrotecDevice
{
    public static readonly Guid BaldwinService = Guid.Parse("52F2589A-3D84-49D8-A8BF-8923CAF382C6");
    public static readonly Guid ControlCharacteristic = Guid.Parse("BF9A77DD-B3B2-40C3-B726-B2B1D87BAF37");
    public static readonly Guid DataCharacteristic = Guid.Parse("B2661D0C-5C5E-4131-8ECB-075FDB21F66A");
    public static readonly Guid EncryptedCharacteristic = Guid.Parse("020012AC-4202-56BE-EE11-F23CFA5A1823");

    /// <summary>The devices registered, in order.</summary>
    public static List<BaldwinPeripheral> Devices { get; } = new();

    /// <summary>The first device registered.</summary>
    public static BaldwinPeripheral First => Devices.FirstOrDefault();

    /// <summary>The host's entry point: registers the product (and an earbuds' case) with the radio.</summary>
    public static void Register(string[] args)
    {
        var options = args.Select(a => a.Split('=', 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1].Replace('_', ' ') : "");
        var type = options.GetValueOrDefault("type", "DE16");
        var serial = options.GetValueOrDefault("serial", "30000001");
        var version = options.GetValueOrDefault("version", "1.0.0");
        var (productId, model, sides) = type switch
        {
            "DH14" => (0x7000, "DH14", new[] { SideT.SideSingle }),
            "Calranex980" => (0x6016, "Calranex980", new[] { SideT.SideSingle }),
            "DH5" => (0x6005, "DH5", new[] { SideT.SideSingle }),
            _ => (0x7002, "DE16", new[] { SideT.SideLeft, SideT.SideRight }),
        };
        var name = options.GetValueOrDefault("name", model);
        var id = options.TryGetValue("id", out var given) ? Guid.Parse(given) : IdOf(serial);
        var device = new BaldwinDevice(model, serial, name, version, MacOf(serial), sides);
        // The devices it has paired with (history=NAME[:connected],...): by default this phone, connected.
        foreach (var (paired, index) in options.GetValueOrDefault("history", "Phone:connected").Split(',', StringSplitOptions.RemoveEmptyEntries).Select((h, i) => (h.Split(':'), i)))
        {
            device.History.Add(new deviceHistoryGetRspt { Index = index, friendlyName = paired[0], deviceStatus = paired.Length > 1 && paired[1] == "connected" ? deviceHistoryStatust.DeviceHistoryStatusConnected : deviceHistoryStatust.DeviceHistoryStatusDisconnected });
        }
        Add(new BaldwinPeripheral(id, name, productId, serial, device));
        if (productId == 0x7002)
        {
            // Where the earbuds are (ear, case or outside), and their case: it advertises the earbuds' serial.
            var placed = options.GetValueOrDefault("placed") switch
            {
                "case" => EarbudLocationt.EarbudLocationInCase,
                "outside" => EarbudLocationt.EarbudLocationOutside,
                _ => EarbudLocationt.EarbudLocationInEar,
            };
            device.State<earbudLocationGetRspt>().Local = device.State<earbudLocationGetRspt>().Remote = placed;
            // Earbuds in their case charge.
            device.State<batteryLevelMultiGetRspt>().batteryInfoes.ForEach(b => b.Charging = placed == EarbudLocationt.EarbudLocationInCase ? Chargingt.Charging : b.Charging);
            var caseSerial = options.GetValueOrDefault("case", serial);
            Add(new BaldwinPeripheral(IdOf("case:" + caseSerial), name + " case", 0x7003, caseSerial,
                new BaldwinDevice("DE16 case", caseSerial, name + " case", version, MacOf(caseSerial), [SideT.SideSingle])));
        }
    }

    /// <summary>The id a product keeps on this phone (the cloud's bleUuid), from its serial when not given.</summary>
    public static Guid IdOf(string serial) => new(MD5.HashData(Encoding.UTF8.GetBytes("ble:" + serial)));

    private static string MacOf(string serial) => string.Join(":", MD5.HashData(Encoding.UTF8.GetBytes("mac:" + serial)).Take(6).Select(b => b.ToString("X2")));

    private static void Add(BaldwinPeripheral peripheral)
    {
        Devices.Add(peripheral);
        PeripheralRegistry.Register(peripheral.Peripheral);
    }
}

/// <summary>One Baldwin peripheral: advertisement, GATT and the framed request/answer exchange.</summary>
public sealed class BaldwinPeripheral
{
    private readonly PeripheralCharacteristic _control;
    private readonly BaldwinFraming _framing = new();
    private Task _answering = Task.CompletedTask;
    private bool _rebooting;

    public BaldwinPeripheral(Guid id, string name, int productId, string serial, BaldwinDevice device)
    {
        Serial = serial;
        Device = device;
        Peripheral = new Peripheral(id, name);
        byte[] manufacturerData = [0x03, 0x01, (byte)(productId >> 8), (byte)productId, .. Encoding.ASCII.GetBytes(serial)];
        Peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.ManufacturerSpecificData, manufacturerData));
        Peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.CompleteLocalName, Encoding.UTF8.GetBytes(name)));

        var service = Peripheral.AddService(SyrotecDevice.BaldwinService);
        const CharacteristicPropertyType writeAndNotify = CharacteristicPropertyType.Write | CharacteristicPropertyType.WriteWithoutResponse | CharacteristicPropertyType.Notify;
        _control = service.AddCharacteristic(SyrotecDevice.ControlCharacteristic, writeAndNotify | CharacteristicPropertyType.Read);
        _control.WriteHandler = OnControlWrite;
        service.AddCharacteristic(SyrotecDevice.DataCharacteristic, writeAndNotify).WriteHandler = device.TakeData;
        service.AddCharacteristic(SyrotecDevice.EncryptedCharacteristic, CharacteristicPropertyType.Read, [0]);
        // Device Information: model, serial and software version.
        var information = Peripheral.AddService(Short(0x180A));
        var info = device.State<deviceInfoGetRspt>();
        information.AddCharacteristic(Short(0x2A24), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(info.modelNumberString));
        information.AddCharacteristic(Short(0x2A25), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(serial));
        var firmware = information.AddCharacteristic(Short(0x2A26), CharacteristicPropertyType.Read, Encoding.UTF8.GetBytes(device.SoftwareVersion));
        device.SoftwareInstalled += version =>
        {
            firmware.Value = Encoding.UTF8.GetBytes(version);
            _rebooting = true;
        };
        // The user accepts the pairing the phone asks for on the first connection.
        Peripheral.ConnectionChanged += (_, _) =>
        {
            if (Peripheral.IsConnected && Peripheral.BondState != DeviceBondState.Bonded) Peripheral.SetBondState(DeviceBondState.Bonded);
        };
    }

    public string Serial { get; }

    public BaldwinDevice Device { get; }

    private static Guid Short(int uuid) => Guid.Parse($"0000{uuid:x4}-0000-1000-8000-00805f9b34fb");

    public Peripheral Peripheral { get; }

    /// <summary>Sends a message (an answer or an indication) in frames on the control characteristic.</summary>
    public void Send(baldwinToHostMsg message)
    {
        using var stream = new MemoryStream();
        Serializer.Serialize(stream, message);
        foreach (var frame in BaldwinFraming.Split(stream.ToArray(), Peripheral.MaximumMtu - 3))
        {
            _control.Notify(frame);
        }
    }

    private int OnControlWrite(byte[] frame)
    {
        lock (_framing)
        {
            var message = _framing.Join(frame);
            if (message != null)
            {
                // Answered after the write returns, in the order asked, as the air does.
                _answering = _answering.ContinueWith(_ =>
                {
                    try
                    {
                        var request = Serializer.Deserialize<hostToBaldwinMsg>(new MemoryStream(message));
                        Send(Device.Answer(request));
                        // Asked for its key, it waits for its button: the user presses it, and it tells its key (0: no owner yet).
                        if (request.keyGetReq != null) Send(new baldwinToHostMsg { keyInd = new keyIndt { Key = Device.Key } });
                        if (_rebooting)
                        {
                            // It restarts on its new software: the connection drops and it advertises again.
                            _rebooting = false;
                            Peripheral.DropConnection("rebooting");
                        }
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine($"SyrotecProduct {Serial}: {e}");
                    }
                });
            }
        }
        return 0;
    }
}
