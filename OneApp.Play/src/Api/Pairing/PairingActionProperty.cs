/*
 * Converts a one-byte characteristic value into a power cable status on read and an audio connect
 * action command into one byte on write. Support is always reported, and the base call turns
 * change notification off.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Pairing;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.Pairing;

public class PairingActionProperty : ByteArrayProperty<PowerCableStatus, AudioConnectActionCommand>
{
    public PairingActionProperty(Func<Task<ICharacteristic>> characteristicTask, PortableAudioCapabilities productConfiguration)
        : base(characteristicTask, productConfiguration, notifyPropertyChanged: false)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration) => true;

    protected override PowerCableStatus InnerRead(byte[] data)
    {
        // Null and any length other than one both throw here. The byte is then cast without a
        // range check.
        if (data is not { Length: 1 })
        {
            throw new InvalidOperationException("Action & Notify data should be 1 byte");
        }

        return (PowerCableStatus)data[0];
    }

    protected override byte[] InnerWrite(AudioConnectActionCommand result) => [(byte)result];
}
