/*
 * Exchanges device volume as one raw byte. Reads give an int from 0 to 255, while writes accept
 * only steps from 0 to 127.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Volume;

public class VolumeProperty : ByteArrayProperty<int, int>
{
    public VolumeProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration)
        : base(characteristic, productConfiguration)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration) => true;

    protected override int InnerRead(byte[] data)
    {
        if (data is not { Length: 1 })
        {
            // Builds the message detail so null and wrong-length payloads can be told apart; e.g.
            // a 2-byte payload reports "length (2 != 1)".
            var length = data is null ? "null" : $"length ({data.Length} != 1)";
            throw new MalformedDataException("Volume data is malformed: " + length);
        }

        return data[0];
    }

    protected override byte[] InnerWrite(int result)
    {
        // Negative values and values above 127 throw before any byte is produced, so e.g. 128 is
        // never truncated into a byte.
        if (result < 0 || result > 127)
        {
            throw new ArgumentOutOfRangeException("Device volume steps must be in the range[0:127]");
        }

        return [(byte)result];
    }
}
