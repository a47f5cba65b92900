/*
 * Analytics message for a product under the BatteryChargeLimitChanged event; each read of
 * GetProperties returns a new one-entry dictionary, so a limit of 80 yields ChargeLimit set to 80.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Collections.Generic;
	using System.Text.Json.Nodes;
	using Product;

	public class BatteryChargeLimitChangedAnalyticsMessage : ProductSpecificAnalyticsMessageBase
	{
		private readonly int _chargeLimit;

		public BatteryChargeLimitChangedAnalyticsMessage(ProductInfo productInfo, int chargeLimit)
			: base(productInfo, AnalyticTypes.BatteryChargeLimitChanged)
		{
			_chargeLimit = chargeLimit;
		}

		public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
		{
			{ "ChargeLimit", _chargeLimit }
		};
	}
}
