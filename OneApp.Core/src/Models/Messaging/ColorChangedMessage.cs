/*
 * Immutable hub message carrying its sender and a colour given both as an identifier and as a hex
 * string.
 */
namespace OneApp.Core.Models.Messaging
{
	public class ColorChangedMessage : ITinyMessage
	{
		public ColorChangedMessage(
			object sender,
			string colorId,
			string colorHex)
		{
			Sender = sender;
			ColorId = colorId;
			ColorHex = colorHex;
		}

		public object Sender { get; }
		public string ColorId { get; }
		public string ColorHex { get; }
	}
}
