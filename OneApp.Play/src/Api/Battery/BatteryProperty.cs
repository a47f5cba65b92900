/*
 * Reads battery levels from a characteristic into PlayBatteryData: byte 0 is the standard or
 * right-earbud level and byte 1, when present, the left-earbud level. The property is read-only
 * and is supported when the product reports either left/right battery status or a battery level.
 */
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Battery;

public class BatteryProperty : ByteArrayProperty<PlayBatteryData, int>
{
    /// <summary>
    /// Byte offsets into the read payload.
    /// </summary>
    private const int StandardBatteryOrRightEarBud = 0;
    private const int LeftEarBud = 1;


    public BatteryProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration) : base(characteristic, productConfiguration, true)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
    {
        return productConfiguration.SupportsLeftRightBatteryStatus || productConfiguration.BatteryLevel;
    }

    protected override PlayBatteryData InnerRead(byte[] data)
    {
        if (data == null || data.Length < 1)
        {
            throw new ArgumentException("Battery data is malformed");
        }
        // A one-byte payload such as {80} yields right 80 and left NoData (-1); bytes after the
        // second are ignored.
        return new PlayBatteryData(data[StandardBatteryOrRightEarBud], data.Length >= 2 ? data[LeftEarBud] : PlayBatteryData.NoData);
    }

    protected override byte[] InnerWrite(int result)
    {
        throw new NotSupportedException();
    }
}
