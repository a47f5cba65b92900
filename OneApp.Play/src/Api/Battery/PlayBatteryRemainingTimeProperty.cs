/*
 * Decodes a read-only six-byte characteristic into PlayBatteryExtendedData: two big-endian 16-bit
 * minute counts, then a charge-state byte and a health byte. Writing throws, and the property
 * reports itself supported for every product.
 */
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Power;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Battery;

public class PlayBatteryRemainingTimeProperty : ByteArrayProperty<PlayBatteryExtendedData, int>
{

    public PlayBatteryRemainingTimeProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration) : base(characteristic, productConfiguration, true)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
    {
        return true;
    }

    protected override PlayBatteryExtendedData InnerRead(byte[] data)
    {
        // Payloads shorter than six bytes throw; bytes past the sixth are ignored.
        if (data == null || data.Length < 6)
        {
            throw new ArgumentException("Battery data is malformed");
        }
        // The two bytes are swapped before BitConverter, so on a little-endian platform they read
        // big-endian: {0x01, 0x2C} gives 0x012C = 300 minutes.
        ushort batteryLifeInMinutes = BitConverter.ToUInt16(new[] { data[1], data[0] }, 0);
        ushort timeToFullyChargeInMinutes = BitConverter.ToUInt16(new[] { data[3], data[2] }, 0);
        BatteryChargeState chargingState = Convert(data[4]);
        byte batteryHealthInPercent = data[5];

        return new PlayBatteryExtendedData(batteryLifeInMinutes, timeToFullyChargeInMinutes, chargingState, batteryHealthInPercent);
    }

    protected override byte[] InnerWrite(int result)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Only 0 and 1 have their own states; every other byte, e.g. 2 or 255, maps to Discharging.
    /// </summary>
    private BatteryChargeState Convert(int data)
    {
        return data switch
        {
            0 => BatteryChargeState.Empty,
            1 => BatteryChargeState.Charging,
            _ => BatteryChargeState.Discharging,
        };
    }
}
