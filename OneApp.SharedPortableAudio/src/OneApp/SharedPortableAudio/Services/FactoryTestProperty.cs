/*
 * Encodes factory commands into bytes for a Bluetooth characteristic through the ByteArrayProperty
 * base, which receives the characteristic factory and configuration; reading is not supported.
 */
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Converters;
using OneApp.SharedPortableAudio.Models.Accessories;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPortableAudio.Services;

/// <summary>
/// Factory command channel. It is write-only: only the Reboot and WriteSerialForCase commands
/// produce bytes, and any other command throws.
/// </summary>
public class FactoryTestProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration)
    : ByteArrayProperty<int, (FactoryCommand Command, string PayLoad)>(characteristic, productConfiguration)
{
    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
    {
        // Support does not depend on the configuration, so every product reports this property as
        // supported.
        return true;
    }

    protected override int InnerRead(byte[] data)
    {
        throw new NotImplementedException();
    }

    protected override byte[] InnerWrite((FactoryCommand Command, string PayLoad) result)
    {
        // Reboot takes the constant's four bytes, reverses them (big-endian on a little-endian
        // host) and drops leading zero bytes, so the command is only as long as the value needs.
        return result.Command switch
        {
            FactoryCommand.Reboot => BitConverter.GetBytes(52771).Reverse().AsEnumerable().SkipWhile(b => b == 0)
                .ToArray(),
            FactoryCommand.WriteSerialForCase => DataConverter.MakeWriteSerialCommandForCase(result.PayLoad),
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
