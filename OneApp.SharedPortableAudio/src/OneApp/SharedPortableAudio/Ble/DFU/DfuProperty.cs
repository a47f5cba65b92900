using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Ble.DFU.Write;
using OneApp.SharedPortableAudio.Services;

namespace OneApp.SharedPortableAudio.Ble.DFU;

public class DfuProperty(
    Func<Task<ICharacteristic?>> characteristic,
    PortableAudioCapabilities productConfiguration)
    : ByteArrayProperty<OtaRead, IOtaWrite?>(characteristic, productConfiguration, true)
{
    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
    {
        return true;
    }

    /// <summary>
    /// Only 8-byte replies update Data; any other length returns the previous value, which may be
    /// null.
    /// </summary>
    protected override OtaRead InnerRead(byte[] data)
    {
        // Byte 0 is the status, bytes 1-3 the offset or error code, and bytes 4-7 the update
        // identifier.
        if (data is { Length: 8 }) // Responses should always be 8 bytes at this point.
        {
            Data = new OtaRead(data[0],
                data.Skip(1).Take(3).ToArray(), // Next 3 bytes responds with the Offset or ErrorCode
                data.Skip(4).Take(4).ToArray()); // The last 4 responds with the Updating File Identifier Hash
        }

        return Data!;
    }

    protected override byte[] InnerWrite(IOtaWrite result)
    {
        return result.Content;
    }
}
