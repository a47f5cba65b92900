/*
 * Maps a wireless-charging characteristic to a boolean. Reads treat any nonzero first byte as
 * true, writes send 1 or 0, and support follows the wireless-charging flag.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Power;

public class WirelessChargingProperty : ByteArrayProperty<bool, bool>
{
    public WirelessChargingProperty(Func<Task<ICharacteristic>> characteristicTask, PortableAudioCapabilities productConfiguration, bool notifyPropertyChanged = true)
            : base(characteristicTask, productConfiguration, notifyPropertyChanged)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        => productConfiguration.SupportsWirelessCharging;

    protected override bool InnerRead(byte[] data)
    {
        // An empty payload reads as false instead of throwing, and bytes after the first are
        // ignored.
        if (data.Length < 1)
        {
            return false;
        }

        return data[0] switch
        {
            < 1 => false,
            _ => true
        };
    }

    protected override byte[] InnerWrite(bool result) => [(byte)(result ? 0x01 : 0x00)];
}
