// Part of the Play device stand-in: the software update over the OTA characteristic, as the app's
// Play firmware update writes it. Start (01 0A <4-byte image identifier> 00 <3-byte length, LE>),
// then data (02 <2 + n> <n bytes>) at the offset the device reports, then kick-off (03). The device
// tells its state in 8 bytes: status, the 3-byte offset reached (LE) or an error code, and the image
// identifier; the status codes are the app's OtaStatus: 00 not started, 02 downloading (data taken up
// to the offset), 03 download finished (all there), 04 uploading to flash (the device then reboots
// into the image), FF error (01 internal error: a command out of turn).
// The stand-in's image carries its version in its first line (stubs/PlayProduct's firmware server makes it).
using Plugin.BLE.Peripherals;

namespace PlayProduct;

internal sealed class OtaState
{
    private const byte NotStarted = 0x00, Downloading = 0x02, DownloadFinished = 0x03, UploadingToFlash = 0x04, Error = 0xFF;
    private readonly List<byte> _image = new();
    private byte[] _identifier = new byte[4];
    private int _expected = -1;
    private byte _status = NotStarted;

    public OtaState(string version) => Version = version;

    /// <summary>Raised when a kicked-off image is flashed; the device reboots into its version.</summary>
    public event Action<string> Installed;

    public string Version { get; private set; }

    public byte[] Value => _status == Error
        ? [Error, 0x01, 0, 0, .. _identifier]
        : [_status, (byte)_image.Count, (byte)(_image.Count >> 8), (byte)(_image.Count >> 16), .. _identifier];

    public int Write(byte[] data, PeripheralCharacteristic characteristic)
    {
        switch (data)
        {
            case [1, 0x0A, _, _, _, _, _, _, _, _]:
                _identifier = data[2..6];
                _expected = data[7] | data[8] << 8 | data[9] << 16;
                _image.Clear();
                _status = Downloading;
                break;
            case [2, var length, ..] when _status == Downloading && length == data.Length && _image.Count + data.Length - 2 <= _expected:
                _image.AddRange(data[2..]);
                _status = _image.Count == _expected ? DownloadFinished : Downloading;
                break;
            case [3] when _status == DownloadFinished:
                Version = System.Text.Encoding.UTF8.GetString(_image.ToArray()).Split('\n')[0].Trim();
                _status = UploadingToFlash;
                _expected = -1;
                break;
            default:
                _status = Error;
                break;
        }

        characteristic.Notify(Value);
        if (_status == UploadingToFlash)
        {
            Installed?.Invoke(Version);
        }

        return 0;
    }

    /// <summary>After the reboot nothing is under way.</summary>
    public byte[] Reboot()
    {
        _status = NotStarted;
        _image.Clear();
        _identifier = new byte[4];
        return Value;
    }
}
