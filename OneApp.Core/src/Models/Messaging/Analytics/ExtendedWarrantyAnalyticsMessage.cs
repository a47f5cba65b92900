/*
 * Analytics message with no properties, fixed to the ExtendedWarranty event type.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Text.Json.Nodes;

	public class ExtendedWarrantyAnalyticsMessage : AnalyticsMessage
	{
		public ExtendedWarrantyAnalyticsMessage()
				: base(AnalyticTypes.ExtendedWarranty)
		{ }
	}
}
