/*
 * Hub message carrying an access token string fixed at construction.
 */
namespace OneApp.Core.Models.Messaging
{
	public class NotAuthenticatedMessage : ITinyMessage
	{
		public NotAuthenticatedMessage(string accessToken)
		{
			AccessToken = accessToken;
		}

		public object Sender { get; }
		public string AccessToken { get; }
	}
}
