namespace OneApp.Core.Models.Messaging
{
	/// <summary>
	/// Sent when validation of a case product finishes; IsSuccessful gives the result.
	/// </summary>
	public class SyrotecCaseProductValidationCompletedMessage : ITinyMessage
	{
		public bool IsSuccessful { get; }

		public SyrotecCaseProductValidationCompletedMessage(
			object sender,
			bool isSuccessful)
		{
			IsSuccessful = isSuccessful;
			Sender = sender;
		}

		public object Sender { get; }
	}
}
