/*
 * Display text made of a message and a description that defaults to empty, plus settable progress
 * and reconnect state; the two-argument constructor overwrites the description.
 */
namespace OneApp.Core.Models.Messaging
{
	public class MessageBlock
	{
		public MessageBlock(string message)
		{
			Message = message;
			Description = string.Empty;
		}

		public MessageBlock(string message, string description) : this(message)
		{
			Description = description;
		}

		public string Message { get; }
		public string Description { get; }
		public double ProgressInPercentage { get; set; }
		public bool IsReconnectingAsALastSetupUpdateState { get; set; }
	}
}
