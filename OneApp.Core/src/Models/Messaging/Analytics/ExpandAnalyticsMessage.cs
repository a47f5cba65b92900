/*
 * Analytics message for expand-related events that takes its event type from the caller, along
 * with an optional source name and before and after counts.
 */
namespace OneApp.Core.Models.Messaging.Analytics
{
	using System.Collections.Generic;
	using System.Text.Json.Nodes;

	public class ExpandAnalyticsMessage : AnalyticsMessage
	{
		private readonly int _expandedToExpandTargetsAfter;
		private readonly string _sourceName;
		private readonly int _expandedToExpandTargetsBefore;

		public ExpandAnalyticsMessage(AnalyticTypes analyticType, string sourceName, int expandTargetsBefore = 0, int expandTargetsAfter = 0)
				: base(analyticType)
		{
			_sourceName = sourceName;
			_expandedToExpandTargetsBefore = expandTargetsBefore;
			_expandedToExpandTargetsAfter = expandTargetsAfter;
		}

		public override Dictionary<string, JsonNode> GetProperties
		{
			get
			{
				var properties = new Dictionary<string, JsonNode>();

				// Unlike the base class, this getter never returns null: with no source and both
				// counts zero, the result is an empty dictionary.
				if (!string.IsNullOrEmpty(_sourceName))
				{
					properties.Add("Source", _sourceName);
				}

				// Expand home analytics
				if (_expandedToExpandTargetsBefore > 0 || _expandedToExpandTargetsAfter > 0)
				{
					// Counts are added as a pair once either one is positive, so before 3 and
					// after 0 gives BeforeCount 3 and AfterCount 0.
					properties.Add("BeforeCount", _expandedToExpandTargetsBefore);
					properties.Add("AfterCount", _expandedToExpandTargetsAfter);
				}

				return properties;
			}
		}
	}
}
