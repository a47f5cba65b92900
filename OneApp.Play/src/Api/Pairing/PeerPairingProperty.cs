using Plugin.BLE.Abstractions.Contracts;
using OneApp.Core.Models.Product.Capability;
using OneApp.SharedPortableAudio.Services;

namespace OneApp.Play.Api.Pairing
{
    /// <summary>
    /// Class to find the PairStatus and PeerStatus from Characteristic
    /// </summary>
    public class PeerPairingProperty : ByteArrayProperty<PeerPairingRead, PeerPairingWrite>
    {
        public PeerPairingProperty(Func<Task<ICharacteristic>> characteristicTask, PortableAudioCapabilities productConfiguration, bool notifyPropertyChanged = true) : base(characteristicTask, productConfiguration, notifyPropertyChanged)
        {
        }

        protected override bool InnerIsSupported(PortableAudioCapabilities productConfiguration)
        {
            // Only products that can swap earbuds expose this characteristic.
            return productConfiguration.CanSwapEarbuds;
        }

        /// <summary>
        /// This method is used to find PeerPairingStatus PeerStatus & PairStatus
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected override PeerPairingRead InnerRead(byte[] data)
        {
            // Byte 0 is the peer status and byte 1 the pair status, cast straight to their enums
            // without range checks; a payload shorter than two bytes throws
            // IndexOutOfRangeException.
            return new PeerPairingRead((PeerPairingRead.PeerStatusType)data[0], (PeerPairingRead.PairStatusType)data[1]);
        }

        protected override byte[] InnerWrite(PeerPairingWrite result)
        {
            // The flag is inverted on the wire: starting pairing writes 0 and any other request
            // writes 1.
            return [(byte)(result.StartPairing ? 0 : 1)];
        }
    }
}
