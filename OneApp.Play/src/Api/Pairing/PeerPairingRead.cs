namespace OneApp.Play.Api.Pairing
{
    /// <summary>
    /// Class to  define PeerStatusType & PairStatusType
    /// </summary>
    public class PeerPairingRead
    {
        /// <summary>
        /// Holds one decoded reading; both values are fixed at construction.
        /// </summary>
        public PeerPairingRead(PeerStatusType peerStatus, PairStatusType pairStatus)
        {
            PeerStatus = peerStatus;
            PairStatus = pairStatus;
        }

        public PeerStatusType PeerStatus { get; }

        public PairStatusType PairStatus { get; }

        /// <summary>
        /// Enum for PairStatusType 
        /// </summary>
        public enum PairStatusType
        {
            /// <summary>
            /// Enum order matters: the read casts raw bytes, so Connected is 0 and NotConnected is
            /// 1.
            /// </summary>
            Connected,
            NotConnected,
        }

        /// <summary>
        /// Enum for PeerStatusType
        /// </summary>
        public enum PeerStatusType
        {
            /// <summary>
            /// Started is 0, Stopped 1, Successful 2 on the wire; reordering changes decoding.
            /// </summary>
            Started,
            Stopped,
            Successful,
        }
    }
}
