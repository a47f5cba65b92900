namespace OneApp.Core.Models.Messaging
{
    // An interface used to represent any type of message
    public interface ITinyMessage
    {
        // The sender of the message, or null if not supported by the message implementation.
        object Sender { get; }
    }
    /// <summary>
    /// A proxy receives each message with its subscription and decides how delivery happens.
    /// </summary>
    public interface ITinyMessageProxy
    {
        void Deliver(ITinyMessage message, ITinyMessageSubscription subscription);
    }
}
