/*
 * Product-specific analytics event recording whether automatic on/off is enabled and its timer in
 * seconds. Two factories share one constructor: AutomaticOnOff for toggling the setting and
 * AutoOnOffTimerChanged for a new timer value, and both values are sent as properties.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using static OneApp.Core.Models.Messaging.Analytics.AnalyticTypes;
using OneApp.Core.Models.Product;

namespace OneApp.Utilities.Messaging.Analytics
{
    public class AutomaticOnOffAnalyticsMessage : ProductSpecificAnalyticsMessageBase
    {
        private readonly bool _valueForAutomaticOnOff;
        private readonly int _selectedTimeInSeconds;

        /// <summary>
        /// When no timer is given, the selected time defaults to 5 seconds, which is what the
        /// AutomaticOnOff factory reports.
        /// </summary>
        public AutomaticOnOffAnalyticsMessage(ProductInfo productInfo, bool valueForAutomaticOnOff, int selectedTimerInSeconds = 5)
            : base(productInfo, AnalyticTypes.AutomaticOnOff)
        {
            _valueForAutomaticOnOff = valueForAutomaticOnOff;
            _selectedTimeInSeconds = selectedTimerInSeconds;
        }

        public override Dictionary<string, JsonNode> GetProperties
        {
            get
            {
                // A new dictionary is built on each read, and the bool and int convert implicitly
                // to JsonNode values.
                return new Dictionary<string, JsonNode>
                {
                    { "AutomaticOnOffEnabled", _valueForAutomaticOnOff },
                    { "SelectedTimeInSeconds", _selectedTimeInSeconds },
                };
            }
        }

        public static AutomaticOnOffAnalyticsMessage AutomaticOnOff(ProductInfo productInfo, bool automaticOnOffEnabled)
        {
            return new AutomaticOnOffAnalyticsMessage(productInfo, automaticOnOffEnabled);
        }

        public static AutomaticOnOffAnalyticsMessage AutoOnOffTimerChanged(ProductInfo productInfo, bool automaticOnOffEnabled, int selectedTimeInSeconds)
        {
            return new AutomaticOnOffAnalyticsMessage(productInfo, automaticOnOffEnabled, selectedTimeInSeconds);
        }
    }
}
