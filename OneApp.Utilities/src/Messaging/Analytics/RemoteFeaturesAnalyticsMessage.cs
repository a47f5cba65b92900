/*
 * Records which remote control feature the user went to. The constructor takes one RemoteFeature
 * value and fixes the event type to RemoteControl, and GetProperties reports that value as its
 * enum member name under the key Feature.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using static OneApp.Core.Models.Messaging.Analytics.AnalyticTypes;

namespace OneApp.Utilities.Messaging.Analytics
{
    /// <summary>
    /// Navigating to a remote feature; not tied to a product, unlike most events here.
    /// </summary>
    public class RemoteFeaturesAnalyticsMessage : AnalyticsMessage
    {
        private readonly RemoteFeature _feature;

        public RemoteFeaturesAnalyticsMessage(RemoteFeature feature)
            : base(RemoteControl)
        {
            _feature = feature;
        }

        public enum RemoteFeature
        {
            Pointer,
            Arrows,
        }

        public override Dictionary<string, JsonNode> GetProperties
        {
            get
            {
                // The enum member's name is sent as text, so renaming Pointer or Arrows changes
                // the reported value.
                return new Dictionary<string, JsonNode>
                {
                    { "Feature", _feature.ToString() },
                };
            }
        }
    }
}
