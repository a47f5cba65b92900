/*
 * Hub message with no payload; subscribers react to its type only.
 */
namespace OneApp.Core.Models.Messaging
{
	public class PushProductsMessage : ITinyMessage
	{
		public object Sender { get; }
	}
}
