/*
 * Base hub message for analytics events: it stores an event type, derives EventName from that type
 * through GetEnumMemberValue, and offers virtual hooks for subclasses to override; the base itself
 * returns null properties and adds no base properties.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Collections.Generic;
	using System.Text.Json.Nodes;
	using OneApp.Core.Extensions;

	public class AnalyticsMessage : ITinyMessage
	{
		public AnalyticsMessage(AnalyticTypes eventType)
		{
			EventType = eventType;
		}

		public string EventName { get { return EventType.GetEnumMemberValue(); } }
		public AnalyticTypes? EventType { get; set; }

		public object Sender { get; }

		public virtual Dictionary<string, JsonNode> GetProperties => null;

		public virtual void AddAdditionalBaseProperties(Dictionary<string, JsonNode> properties) { }
	}
}
