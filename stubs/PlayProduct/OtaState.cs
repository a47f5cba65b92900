// Part of the Play device stand-in: the software update over the OTA characteristic, as the app's
// Play firmware update writes it. Start (01 0A <4-byte image identifier> 00 <3-byte length, LE>),
// then data (02 <2 + n> <n bytes>) at the offset the device reports, then kick-off (03). Each step is
// answered with 8 bytes: status, the 3-byte offset reached (LE) and the image identifier: 06 ready for
// download, 07 data taken, 08 image validated (all there), 09 transfer complete and rebooted, FF error.
// The stand-in's image carries its version in its first line (stubs/PlayProduct's firmware server makes it).
using Plugin.BLE.Peripherals;

namespace PlayProduct;

internal sealed class OtaState
{
    private const byte ReadyForDownload = 0x06, DataOk = 0x07, ImageValidated = 0x08, CompleteReboot = 0x09, Error = 0xFF;
    private readonly List<byte> _image = new();
    private byte[] _identifier = new byte[4];
    private int _expected = -1;
    private byte _status = ReadyForDownload;

    public OtaState(string version) => Version = version;

    public event Action<string> Installed;

    public string Version { get; private set; }

    public byte[] Value => [_status, (byte)_image.Count, (byte)(_image.Count >> 8), (byte)(_image.Count >> 16), .. _identifier];

    public int Write(byte[] data, PeripheralCharacteristic characteristic)
    {
        switch (data)
        {
            case [1, 0x0A, _, _, _, _, _, _, _, _]:
                _identifier = data[2..6];
                _expected = data[7] | data[8] << 8 | data[9] << 16;
                _image.Clear();
                _status = DataOk;
                break;
            case [2, var length, ..] when _expected >= 0 && length == data.Length:
                _image.AddRange(data[2..]);
                _status = _image.Count >= _expected ? ImageValidated : DataOk;
                break;
            case [3] when _status == ImageValidated:
                Version = System.Text.Encoding.UTF8.GetString(_image.ToArray()).Split('\n')[0].Trim();
                _status = CompleteReboot;
                _expected = -1;
                Installed?.Invoke(Version);
                break;
            default:
                _status = Error;
                break;
        }

        characteristic.Notify(Value);
        return 0;
    }
}
