/*
 * Analytics message about a BLE connection attempt for a product, sent under the BleConnectSuccess
 * event type and carrying the success flag and an optional message.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Collections.Generic;
	using System.Text.Json.Nodes;
	using Product;

	public class BleConnectionAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
	{
		private readonly bool _connectionSuccessful;
		private readonly string _message;

		public BleConnectionAnalyticsMessageBase(
			ProductInfo productInfo,
			bool connectionSuccessful,
			string message = null)
			: base(productInfo, AnalyticTypes.BleConnectSuccess)
		{
			_connectionSuccessful = connectionSuccessful;
			_message = message;
		}

		public override Dictionary<string, JsonNode> GetProperties
		{
			get
			{
				// Properties exist only when a message was given; without one, the success flag is
				// not reported and null is returned. An empty string still counts as given.
				if (_message != null)
				{
					return new Dictionary<string, JsonNode>
					{
						{ "Success", _connectionSuccessful },
						{ "Message", _message }
					};
				}

				return null;
			}
		}
	}
}
