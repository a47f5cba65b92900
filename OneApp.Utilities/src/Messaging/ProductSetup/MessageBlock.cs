/*
 * Holds one setup message with an optional description that defaults to empty, plus settable
 * progress and a flag for the reconnecting last-update state.
 */
namespace OneApp.Utilities.Messaging.ProductSetup
{
    public class MessageBlock
    {
        public MessageBlock(string message)
        {
            Message = message;
            Description = string.Empty;
        }

        public MessageBlock(string message, string description)
            : this(message)
        {
            Description = description;
        }

        public string Message { get; }
        public string Description { get; }
        public double ProgressInPercentage { get; set; }
        public bool IsReconnectingAsALastSetupUpdateState { get; set; }
    }
}
