/*
 * Reads and writes the product's power state as a single byte mapped to PowerStatus. Support is
 * reported only when the capability set is non-null and has battery level enabled.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Power;

public class PowerProperty : ByteArrayProperty<PowerStatus, PowerStatus>
{
    public PowerProperty(Func<Task<ICharacteristic>> characteristic, PortableAudioCapabilities productConfiguration)
        : base(characteristic, productConfiguration)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        => productConfiguration?.BatteryLevel == true;

    protected override PowerStatus InnerRead(byte[] data)
    {
        // Rejects null and any length other than one, and checks the byte against PowerStatus's
        // defined values before the cast below.
        if (data is null || data.Length != 1 || !Enum.IsDefined(typeof(PowerStatus), data[0]))
        {
            throw new InvalidOperationException($"Reading the power state of the product did not return a valid value.");
        }

        return (PowerStatus)data[0];
    }

    protected override byte[] InnerWrite(PowerStatus result) => new byte[] { (byte)result };
}
