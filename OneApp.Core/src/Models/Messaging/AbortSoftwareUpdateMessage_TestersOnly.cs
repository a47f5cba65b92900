/*
 * Hub message whose only payload is the sender passed to its constructor.
 */
namespace OneApp.Core.Models.Messaging
{
	public class AbortSoftwareUpdateMessage_TestersOnly : ITinyMessage
	{
		public AbortSoftwareUpdateMessage_TestersOnly(object sender)
		{
			Sender = sender;
		}

		public object Sender { get; }
	}
}
