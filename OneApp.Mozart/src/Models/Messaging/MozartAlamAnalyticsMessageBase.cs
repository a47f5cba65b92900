/*
 * Builds product-feature analytics messages for alarm, timer and standby changes. Each static
 * factory fixes the Type and Action text, passes the caller's alarm action (or an empty string for
 * the standby kinds) to the constructor, and the constructor hands the product info and
 * AnalyticTypes.ProductFeature to the base class. GetProperties then reports the three stored
 * strings as a dictionary.
 */
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Mozart.Models.Messaging
{
    public class MozartAlamAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
    {
        private readonly string _alarmType;
        private readonly string _action;
        private readonly string _alarmAction;

        /// <summary>
        /// Stores the three strings exactly as given, with no checks, so whatever a factory passes,
        /// including null, is what GetProperties later reports.
        /// </summary>
        public MozartAlamAnalyticsMessageBase(string alarmType, string action, string alarmAction, ProductInfo productInfo)
            : base(productInfo, AnalyticTypes.ProductFeature)
        {
            _alarmType = alarmType;
            _action = action;
            _alarmAction = alarmAction;
        }

        /// <summary>
        /// Expression-bodied, so every read builds a new dictionary; callers can change the result
        /// without touching this message. The strings become JsonNode values through the implicit
        /// conversion.
        /// </summary>
        public override Dictionary<string, JsonNode> GetProperties => new()
        {
            { "Type", _alarmType },
            { "Action", _action },
            { "AlarmAction", _alarmAction }
        };

        /// <summary>
        /// For example, CreateAlarm(info, x) yields Type "Alarm", Action "Create" and AlarmAction
        /// x.
        /// </summary>
        public static MozartAlamAnalyticsMessageBase CreateAlarm(ProductInfo productInfo, string alarmAction)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm", "Create", alarmAction, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase CreateTimer(ProductInfo productInfo, string alarmAction)
        {
            return new MozartAlamAnalyticsMessageBase("Timer", "Create", alarmAction, productInfo);
        }

        /// <summary>
        /// The standby factories take no alarm action and store string.Empty, so AlarmAction is
        /// reported as an empty string rather than being left out.
        /// </summary>
        public static MozartAlamAnalyticsMessageBase CreateStandby(ProductInfo productInfo)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm/Standby", "Create", string.Empty, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase CreateAllStandby(ProductInfo productInfo)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm/AllStandby", "Create", string.Empty, productInfo);
        }

        /// <summary>
        /// The Modify factories mirror the Create ones and differ only in the Action text "Modify".
        /// </summary>
        public static MozartAlamAnalyticsMessageBase ModifyAlarm(ProductInfo productInfo, string alarmAction)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm", "Modify", alarmAction, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase ModifyStandby(ProductInfo productInfo)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm/Standby", "Modify", string.Empty, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase ModifyAllStandby(ProductInfo productInfo)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm/AllStandby", "Modify", string.Empty, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase ModifyTimer(ProductInfo productInfo, string alarmAction)
        {
            return new MozartAlamAnalyticsMessageBase("Timer", "Modify", alarmAction, productInfo);
        }

        /// <summary>
        /// The Delete factories follow the same pattern with Action "Delete". The alarm and timer
        /// variants pass the caller's alarm action, and the standby variants pass an empty string.
        /// </summary>
        public static MozartAlamAnalyticsMessageBase DeleteAlarm(ProductInfo productInfo, string alarmAction)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm", "Delete", alarmAction, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase DeleteTimer(ProductInfo productInfo, string alarmAction)
        {
            return new MozartAlamAnalyticsMessageBase("Timer", "Delete", alarmAction, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase DeleteStandby(ProductInfo productInfo)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm/Standby", "Delete", string.Empty, productInfo);
        }

        public static MozartAlamAnalyticsMessageBase DeleteAllStandby(ProductInfo productInfo)
        {
            return new MozartAlamAnalyticsMessageBase("Alarm/AllStandby", "Delete", string.Empty, productInfo);
        }
    }
}
