namespace OneApp.Core.Models.Messaging
{
	/// <summary>
	/// Published when the internet connection comes back; Sender stays null.
	/// </summary>
	public class InternetReestablishedMessage : ITinyMessage
	{
		public object Sender { get; }
	}
}
