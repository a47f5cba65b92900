// Device stand-in for a Play portable speaker (shared portable audio): a BLE peripheral in the phone
// radio's range, registered by the host (ONEAPP_HOST_BLE_DEVICES = "path/PlayProduct.dll id=… serial=…
// name=… version=… product=0x1004 [case=SERIAL case-product=0x6012]"; a name's '_' reads as a space). It advertises the brand tag 03 01, its
// product id and serial, and offers service 0xFE89 with one characteristic per feature, whose bytes are
// the device's state: a write sets them (and notifies), a read returns them; the battery service 0x180F
// and Device Information 0x180A.
using System.Security.Cryptography;
using System.Text;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Peripherals;

namespace PlayProduct;

public static class PlayDevice
{
    /// <summary>The devices registered, in order.</summary>
    public static List<PlaySpeaker> Devices { get; } = new();

    /// <summary>The first device registered.</summary>
    public static PlaySpeaker First => Devices.FirstOrDefault();

    /// <summary>The charging case last registered with earbuds.</summary>
    public static PlayCase Case { get; private set; }

    /// <summary>The host's entry point: registers the speaker with the radio.</summary>
    public static void Register(string[] args)
    {
        var options = args.Select(a => a.Split('=', 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1].Replace('_', ' ') : "");
        var serial = options.GetValueOrDefault("serial", "40000001");
        var id = options.TryGetValue("id", out var given) ? Guid.Parse(given) : new Guid(MD5.HashData(Encoding.UTF8.GetBytes("ble:" + serial)));
        var productId = Convert.ToInt32(options.GetValueOrDefault("product", "0x1004"), 16);
        var speaker = new PlaySpeaker(id, options.GetValueOrDefault("name", "Telvero A1"), productId, serial, options.GetValueOrDefault("version", "1.0.0"));
        Devices.Add(speaker);
        PeripheralRegistry.Register(speaker.Peripheral);
        // Earbuds' charging case (case=SERIAL, its product id case-product=0x6012, a DE10's).
        if (options.TryGetValue("case", out var caseSerial))
        {
            Case = new PlayCase(Convert.ToInt32(options.GetValueOrDefault("case-product", "0x6012"), 16), caseSerial);
            PeripheralRegistry.Register(Case.Peripheral);
        }
    }
}

/// <summary>One Play speaker: its advertisement, GATT and state.</summary>
public sealed class PlaySpeaker
{
    public static readonly Guid AudioService = Short(0xFE89);
    public static readonly Guid DeviceInformationExtension = Guid.Parse("3BA91C2E-8B08-4C27-9D4E-4936A793FCFB");
    public static readonly Guid PowerManagement = Guid.Parse("7DD2F744-16C4-4C58-88A4-0FAFECC78343");
    public static readonly Guid Volume = Guid.Parse("44FA50B2-D0A3-472E-A939-D80CF17638BB");
    public static readonly Guid AudioControlAndStatus = Guid.Parse("4446CF5F-12F2-4C1E-AFE1-B15797535BA8");
    public static readonly Guid TrueWirelessStatus = Guid.Parse("D5B5E4C2-D2A7-4EEC-A2D0-6225033A4CAF");
    public static readonly Guid ToneTouchCoefficients = Guid.Parse("95C09F26-95A4-4597-A798-B8E408F5CA66");
    public static readonly Guid Ota = Guid.Parse("FA302D24-D775-4343-B9ED-8CC68ACE3284");
    public static readonly Guid SpeakerFunctionConfiguration = Guid.Parse("0E1E75ED-8E2F-4343-B36E-C4FD7EADAFBF");
    public static readonly Guid ActionAndNotify = Guid.Parse("4A75C20F-13BD-44A1-B39D-A70F86F607A2");
    public static readonly Guid Alarm = Guid.Parse("5F189E51-C6D2-4FFA-8481-0F80EC3A5B69");
    public static readonly Guid CurrentTime = Guid.Parse("8F5C9932-861F-4792-8C3D-E8822BE11225");
    public static readonly Guid PeerPairing = Guid.Parse("9C723392-9C07-4295-9FB3-050252D8502B");
    public static readonly Guid ProofOfOwnership = Guid.Parse("58CBDDA0-EF99-4FFC-BA01-3DE7C4865B2E");
    public static readonly Guid VoiceLanguage = Guid.Parse("351802C2-C37D-459F-815E-4118BC071533");
    public static readonly Guid BatteryExtended = Guid.Parse("49F11702-7DAA-44A0-9561-E20004715368");
    public static readonly Guid LeftRightBatteryConfiguration = Guid.Parse("2B6DBFDC-E5CD-4E52-868D-6ED971D771EC");
    public static readonly Guid HardwareUI = Guid.Parse("C8E17800-97BF-4C80-99EB-003C4F77574C");

    // AudioControlAndStatus bytes: source, playback status (0 playing, 1 paused, 2 stopped), ANC/transparency, proximity.
    private const int PlaybackByte = 1;
    private const byte Playing = 0, Paused = 1;
    private readonly Dictionary<Guid, PeripheralCharacteristic> _characteristics = new();
    private string _name;
    private readonly byte[] _mac;

    public PlaySpeaker(Guid id, string name, int productId, string serial, string version)
    {
        _name = name;
        _mac = MD5.HashData(Encoding.UTF8.GetBytes("mac:" + serial))[..6];
        Serial = serial;
        Update = new OtaState(version);
        Peripheral = new Peripheral(id, name);
        byte[] manufacturerData = [0x03, 0x01, (byte)(productId >> 8), (byte)productId, .. Encoding.ASCII.GetBytes(serial)];
        Peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.ManufacturerSpecificData, manufacturerData));
        Peripheral.AdvertisementRecords.Add(new AdvertisementRecord(AdvertisementRecordType.CompleteLocalName, Encoding.UTF8.GetBytes(name)));

        var audio = Peripheral.AddService(AudioService);
        Add(audio, DeviceInformationExtension, []).WriteHandler = OnDeviceInformationWrite;
        Add(audio, PowerManagement, [1]);
        Add(audio, Volume, [40]).WriteHandler = data => data.Length == 1 && data[0] <= 127 ? Set(Volume, data) : 0x0D;
        Add(audio, AudioControlAndStatus, [1, Paused, 0, 0]).WriteHandler = OnAudioControlWrite;
        Add(audio, TrueWirelessStatus, [0, 0]).WriteHandler = data => Set(TrueWirelessStatus, [data[0], _characteristics[TrueWirelessStatus].Value[1]]);
        Add(audio, ToneTouchCoefficients, new byte[24]);
        Add(audio, SpeakerFunctionConfiguration, [0, 0, 0, 0]);
        Add(audio, ActionAndNotify, [0]);
        Add(audio, Alarm, []);
        Add(audio, CurrentTime, []);
        // Peer pairing: a write of 0 starts pairing; the peer answers at once (peer found, paired).
        Add(audio, PeerPairing, [0, 0]).WriteHandler = data => Set(PeerPairing, data is [0] ? [1, 1] : [0, 0]);
        // Proof of ownership (configured, code): a phone asking to own it with a code, its user presses the
        // button a second later and it keeps that code, configured; a configured code is kept only by its owner's.
        Add(audio, ProofOfOwnership, [0, 0, 0]).WriteHandler = data =>
        {
            if (data is [0, var low, var high]) _ = Task.Delay(1000).ContinueWith(_ => Set(ProofOfOwnership, [1, low, high]));
            return 0;
        };
        Add(audio, VoiceLanguage, [0]);
        // Battery life and time to full in minutes (big-endian), charging state, battery health in percent.
        Add(audio, BatteryExtended, [0x01, 0x2C, 0x00, 0x00, 0x00, 95]);
        // Earbuds: right and left battery in percent; what both taps do in the music state (state, function, gesture: battery status).
        Add(audio, LeftRightBatteryConfiguration, [80, 75]);
        Add(audio, HardwareUI, [1, 7, 11]);
        Add(audio, Ota, Update.Value).WriteHandler = data => Update.Write(data, _characteristics[Ota]);

        var battery = Peripheral.AddService(Short(0x180F));
        Add(battery, Short(0x2A19), [80]);

        var information = Peripheral.AddService(Short(0x180A));
        Add(information, Short(0x2A24), Encoding.UTF8.GetBytes("A1"));
        Add(information, Short(0x2A25), Encoding.UTF8.GetBytes(serial));
        var firmware = Add(information, Short(0x2A26), Encoding.UTF8.GetBytes(version));
        Update.Installed += installed => _ = RebootAsync(firmware, installed);
    }

    public string Serial { get; }

    public Peripheral Peripheral { get; }

    internal OtaState Update { get; }

    public string Name => _name;

    /// <summary>A characteristic's bytes as hex, by its short name (Volume, PowerManagement, …), to look at from outside.</summary>
    public string Describe(string characteristic) =>
        Convert.ToHexString(_characteristics[(Guid)typeof(PlaySpeaker).GetField(characteristic)!.GetValue(null)!].Value ?? []);

    private static Guid Short(int uuid) => Guid.Parse($"0000{uuid:x4}-0000-1000-8000-00805f9b34fb");

    private PeripheralCharacteristic Add(PeripheralService service, Guid id, byte[] value)
    {
        const CharacteristicPropertyType all = CharacteristicPropertyType.Read | CharacteristicPropertyType.Write | CharacteristicPropertyType.WriteWithoutResponse | CharacteristicPropertyType.Notify;
        var characteristic = service.AddCharacteristic(id, all, value);
        characteristic.WriteHandler = data => Set(id, data);
        _characteristics[id] = characteristic;
        return characteristic;
    }

    /// <summary>The new state, told to a listening phone.</summary>
    private int Set(Guid id, byte[] value)
    {
        _characteristics[id].Notify(value);
        return 0;
    }

    /// <summary>The image flashed, the speaker restarts: the link drops and it comes up on the new version, no update under way.</summary>
    private async Task RebootAsync(PeripheralCharacteristic firmware, string version)
    {
        await Task.Delay(1000);
        firmware.Value = Encoding.UTF8.GetBytes(version);
        _characteristics[Ota].Value = Update.Reboot();
        Peripheral.DropConnection("rebooting");
    }

    /// <summary>A token byte picks what a read returns (0 the MAC address, 1 the name); token 1 with a length and name renames.</summary>
    private int OnDeviceInformationWrite(byte[] data)
    {
        if (data is [1, var length, ..] && data.Length == 2 + length)
        {
            _name = Encoding.UTF8.GetString(data, 2, length);
        }
        var name = Encoding.UTF8.GetBytes(_name);
        _characteristics[DeviceInformationExtension].Value = data.FirstOrDefault() == 0 ? [0, .. _mac] : [1, (byte)name.Length, .. name];
        return 0;
    }

    /// <summary>A playback command: play, pause or play/pause change the playback status; the rest is taken as is.</summary>
    private int OnAudioControlWrite(byte[] data)
    {
        var status = _characteristics[AudioControlAndStatus].Value.ToArray();
        status[PlaybackByte] = data[0] switch
        {
            0 => Paused,
            1 => Playing,
            18 => status[PlaybackByte] == Playing ? Paused : Playing,
            _ => status[PlaybackByte],
        };
        return Set(AudioControlAndStatus, status);
    }
}
