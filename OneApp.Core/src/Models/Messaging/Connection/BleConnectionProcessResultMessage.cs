/*
 * Immutable hub message reporting how a BLE connection process ended for a named device, with its
 * serial, whether it is a case, and the ConnectionResultsEnum outcome; the constructor does not
 * set Sender.
 */
namespace OneApp.Core.Models.Messaging.Connection
{
	using Ble;

	public class BleConnectionProcessResultMessage : ITinyMessage
	{
		public BleConnectionProcessResultMessage(string bleName, string serial, bool isCase, ConnectionResultsEnum connectionResult)
		{
			BleName = bleName;
			Serial = serial;
			IsCase = isCase;
			ConnectionResult = connectionResult;
		}

		public object Sender { get; }

		public string BleName { get; }

		public string Serial { get; }

		public bool IsCase { get; }

		public ConnectionResultsEnum ConnectionResult { get; }
	}
}
