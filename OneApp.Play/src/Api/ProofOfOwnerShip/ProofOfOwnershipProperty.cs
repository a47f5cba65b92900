/*
 * Encodes proof-of-ownership state as three bytes: a configured flag, then a 16-bit code in the
 * host's byte order. Reads decode the same layout back.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Play.Api.ProofOfOwnerShip;

public class ProofOfOwnershipProperty : ByteArrayProperty<ProofOfOwnershipData, ProofOfOwnershipData>
{
    public ProofOfOwnershipProperty(Func<Task<ICharacteristic>> characteristicTask, PortableAudioCapabilities productConfiguration, bool notifyPropertyChanged = true)
        : base(characteristicTask, productConfiguration, notifyPropertyChanged)
    {
    }

    protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration) => productConfiguration.SupportsPlayProofOfOwnership;

    protected override ProofOfOwnershipData InnerRead(byte[] data)
    {
        // Any length other than three decodes to a default object that is not configured and has
        // code zero, so it never counts as authenticated.
        if (data.Length == 3)
        {
            // Only 0x01 counts as configured; any other flag value, such as 0x02, reads as not
            // configured.
            var configured = data[0] == 0x01;
            // BitConverter uses host byte order, so on a little-endian host the bytes 0x34, 0x12
            // give 0x1234. Writes use the same order.
            var ownershipCode = BitConverter.ToUInt16([data[1], data[2]]);
            return new ProofOfOwnershipData
            {
                IsConfigured = configured,
                OwnershipCode = ownershipCode,
            };
        }
        else
        {
            return new ProofOfOwnershipData();
        }
    }

    protected override byte[] InnerWrite(ProofOfOwnershipData result)
    {
        var configured = result.IsConfigured ? (byte)0x01 : (byte)0x00;
        var ownershipCode = BitConverter.GetBytes(result.OwnershipCode);
        return new byte[] { configured, ownershipCode[0], ownershipCode[1] };
    }
}
