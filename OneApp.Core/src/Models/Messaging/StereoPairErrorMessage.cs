/*
 * Hub message carrying an error text and the jabber ID it concerns, both set by the constructor
 * and only privately settable.
 */
namespace OneApp.Core.Models.Messaging
{
	public class StereoPairErrorMessage : ITinyMessage
	{
		public StereoPairErrorMessage(string errorMessage, string jabberId)
		{
			ErrorMessage = errorMessage;
			JabberIdWithError = jabberId;
		}

		public object Sender { get; }
		public string ErrorMessage { get; private set; }
		public string JabberIdWithError { get; private set; }
	}
}
