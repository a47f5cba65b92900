/*
 * Hub message with a settable flag telling subscribers whether the application is in background.
 */
namespace OneApp.Core.Models.Messaging
{
	public class ApplicationStateMessage : ITinyMessage
	{
		public object Sender { get; }
		public bool IsApplicationInBackground { get; set; }
	}
}
