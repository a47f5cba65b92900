/*
 * Analytics event for headset gesture customisation that covers two cases: a gesture mapping
 * change with its outcome, and a default action change with its status. Each constructor fills
 * only its own pair of fields, yet GetProperties always sends all four keys and fills the other
 * pair with neutral values.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Messaging.Analytics;
using static OneApp.Core.Models.Messaging.Analytics.AnalyticTypes;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product;

namespace OneApp.Utilities.Messaging.Analytics
{
    public class CustomiseHeadsetGestureAnalyticsMessage : ProductSpecificAnalyticsMessageBase
    {
        private readonly GestureMapping _gestureMapping;
        private readonly bool? _successfulChange;
        private readonly bool? _actionStatus;
        /// <summary>
        /// Starts empty so the gesture-mapping constructor, which never sets it, still reports an
        /// empty action name.
        /// </summary>
        private readonly string _actionName = string.Empty;

        public CustomiseHeadsetGestureAnalyticsMessage(ProductInfo productInfo, GestureMapping gestureMapping, bool successfulChange)
            : base(productInfo, CustomiseHeadsetGesture)
        {
            _gestureMapping = gestureMapping;
            _successfulChange = successfulChange;
        }

        public CustomiseHeadsetGestureAnalyticsMessage(ProductInfo productInfo, string actionName, bool actionStatus)
            : base(productInfo, CustomiseHeadsetGesture)
        {
            _actionName = actionName;
            _actionStatus = actionStatus;
        }

        public override Dictionary<string, JsonNode> GetProperties
        {
            get
            {
                // Unset values become a null GestureMapping, false for either bool and an empty
                // action name, so a reported false can mean a failed change or the other kind of
                // event.
                return new Dictionary<string, JsonNode>
                {
                    { "GestureMapping", _gestureMapping?.ToString() },
                    { "ChangeSuccessful", _successfulChange ?? default },
                    { "ActionName", _actionName ?? string.Empty },
                    { "ActionStatus", _actionStatus ?? default },
                };
            }
        }

        public static CustomiseHeadsetGestureAnalyticsMessage GestureChanged(ProductInfo productInfo, GestureMapping gestureMapping, bool changeResult)
        {
            return new CustomiseHeadsetGestureAnalyticsMessage(productInfo, gestureMapping, changeResult);
        }

        public static CustomiseHeadsetGestureAnalyticsMessage ChangedDefaultAction(ProductInfo productInfo, string actionName, bool actionStatus)
        {
            return new CustomiseHeadsetGestureAnalyticsMessage(productInfo, actionName, actionStatus);
        }
    }
}
