/*
 * Hub message carrying an AppStateResponse that is assigned after construction.
 */
namespace OneApp.Core.Models.Messaging
{
	using Models.Product;

	public class AppStateMessage : ITinyMessage
	{
		public object Sender { get; }
		public AppStateResponse Response { get; set; }
	}
}
