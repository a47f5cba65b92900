namespace OneApp.Play.Api.Pairing
{
    /// <summary>
    /// Class to write start pairing flag
    /// </summary>
    public class PeerPairingWrite
    {
        /// <summary>
        /// True asks the device to start pairing; the property encodes it as byte 0.
        /// </summary>
        public PeerPairingWrite(bool startPairing)
        {
            StartPairing = startPairing;
        }

        public bool StartPairing { get; }
    }
}
