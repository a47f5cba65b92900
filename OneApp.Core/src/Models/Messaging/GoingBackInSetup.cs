/*
 * Hub message without payload; only its type carries meaning to subscribers.
 */
namespace OneApp.Core.Models.Messaging
{
	public class GoingBackInSetup : ITinyMessage
	{
		public object Sender { get; }
	}
}
