/*
 * Hub message with no payload; only its type is meaningful to subscribers.
 */
namespace OneApp.Core.Models.Messaging
{
	public class RefreshAccountMessage : ITinyMessage
	{
		public object Sender { get; }
	}
}
