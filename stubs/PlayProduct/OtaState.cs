// Part of the Play device stand-in: the software update over the OTA characteristic. The app writes a
// start packet (01 00 00 00 <image length, little-endian>), then the image, and the device answers each
// step with 8 bytes: status, the 3-byte offset reached and a 4-byte hash of what it took; once the
// whole image is there it installs it (the version is the image's first line).
namespace PlayProduct;

internal sealed class OtaState
{
    private readonly List<byte> _image = new();
    private int _expected = -1;

    public OtaState(string version) => Version = version;

    public event Action<string> Installed;

    public string Version { get; private set; }

    public int Write(byte[] data, Plugin.BLE.Peripherals.PeripheralCharacteristic characteristic)
    {
        byte status;
        if (_expected < 0 && data.Length == 8 && data[0] == 1)
        {
            _expected = BitConverter.ToInt32(data, 4);
            _image.Clear();
            status = 0;
        }
        else if (_expected >= 0)
        {
            _image.AddRange(data);
            status = 0;
            if (_image.Count >= _expected)
            {
                var text = System.Text.Encoding.UTF8.GetString(_image.ToArray());
                Version = text.Split('\n')[0].Trim();
                _expected = -1;
                status = 2;
                Installed?.Invoke(Version);
            }
        }
        else
        {
            status = 1;
        }

        var hash = BitConverter.GetBytes(_image.Aggregate(0, (h, b) => unchecked(h * 31 + b)));
        characteristic.Notify([status, (byte)_image.Count, (byte)(_image.Count >> 8), (byte)(_image.Count >> 16), .. hash]);
        return 0;
    }
}
