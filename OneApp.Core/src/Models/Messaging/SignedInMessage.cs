/*
 * Hub message carrying an email address that is assigned after construction.
 */
namespace OneApp.Core.Models.Messaging
{
	public class SignedInMessage : ITinyMessage
	{
		public object Sender { get; }

		public string Email { get; set; }
	}
}
