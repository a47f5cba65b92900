using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Networking.Bonjour
{
    /// <summary>
    /// on Android, wifi-networking is disabled for power-saving which blocks multicast-messages because they are sent as broadcasts.
    /// No multicast-messages can be received from the Bonjour discovery.
    /// To enable, we must request a multicast-lock right before we are starting the Bonjour discovery
    /// and release the multicast-lock on activity-pause.
    /// </summary>
    public interface IMulticastLockManager
    {
        /// <summary>
        /// Acquire right before Bonjour discovery starts; the caller name identifies who holds the
        /// lock.
        /// </summary>
        void AcquireMulticastLock(string caller);

        /// <summary>
        /// Release with the same caller name that was used to acquire.
        /// </summary>
        void ReleaseMulticastLock(string caller);
    }
}
