/*
 * Product-specific analytics event of type PushNotification that reports one Action property
 * holding the string given at construction.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;

namespace OneApp.Utilities.Messaging.Analytics
{
    public class PushNotificationAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
    {
        private readonly string _action;

        public PushNotificationAnalyticsMessageBase(ProductInfo productInfo, string action)
            : base(productInfo, AnalyticTypes.PushNotification)
        {
            _action = action;
        }

        public override Dictionary<string, JsonNode> GetProperties
        {
            get
            {
                return new Dictionary<string, JsonNode>
                {
                    { "Action", _action },
                };
            }
        }
    }
}
