/*
 * Immutable hub message pairing a sender with a success flag, both set at construction.
 */
namespace OneApp.Core.Models.Messaging
{
	public class SyrotecProductValidationCompletedMessage : ITinyMessage
	{
		public bool IsSuccessful { get; }

		public SyrotecProductValidationCompletedMessage(
			object sender,
			bool isSuccessful)
		{
			IsSuccessful = isSuccessful;
			Sender = sender;
		}

		public object Sender { get; }
	}
}
