/*
 * Hub message with no payload; subscribers act on its type alone.
 */
namespace OneApp.Core.Models.Messaging
{
	public class DeleteTokenMessage : ITinyMessage
	{
		public object Sender { get; }
	}
}
