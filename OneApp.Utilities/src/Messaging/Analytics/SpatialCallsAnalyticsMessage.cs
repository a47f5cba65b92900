/*
 * Builds the spatial calls analytics event for one of three settings changes: the spatial audio
 * mode, whether ANC for calls is on, and the ANC for calls level. Each static factory passes its
 * one value to the constructor overload whose parameter has the same type. GetProperties then
 * reports all three fields under fixed keys, whichever overload was used.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.SpatialAudio;

namespace OneApp.Utilities.Messaging.Analytics
{
    /// <summary>
    /// Each constructor sets one field only, and the other two keep their defaults.
    /// </summary>
    public class SpatialCallsAnalyticsMessage : ProductSpecificAnalyticsMessageBase
    {
        private readonly SpatialAudioValues.SpatialAudioMode _spatialAudioMode;
        private readonly bool _isAncForCallsEnabled;
        private readonly int _ancForCallsValue;

        public SpatialCallsAnalyticsMessage(ProductInfo productInfo, SpatialAudioValues.SpatialAudioMode spatialAudioMode)
            : base(
                productInfo,
                AnalyticTypes.SpatialCalls)
        {
            _spatialAudioMode = spatialAudioMode;
        }

        public SpatialCallsAnalyticsMessage(ProductInfo productInfo, bool isAncForCallsEnabled)
            : base(
                productInfo,
                AnalyticTypes.SpatialCalls)
        {
            _isAncForCallsEnabled = isAncForCallsEnabled;
        }

        /// <summary>
        /// The overload is chosen by argument type, so new SpatialCallsAnalyticsMessage(info, 0)
        /// binds here rather than to the enum overload. The literal 0 is an exact match for int, so
        /// the call sets ANCForCallsValue to 0 and leaves the mode at its default.
        /// </summary>
        public SpatialCallsAnalyticsMessage(ProductInfo productInfo, int ancForCallsValue)
            : base(
                productInfo,
                AnalyticTypes.SpatialCalls)
        {
            _ancForCallsValue = ancForCallsValue;
        }

        public override Dictionary<string, JsonNode> GetProperties
        {
            get
            {
                // All three keys are always sent. Fields not set by the chosen constructor report
                // defaults: the first enum member, false or 0. So one event cannot tell an unset
                // value from a real default.
                return new Dictionary<string, JsonNode>
                {
                    { "SpatialCallsMode", _spatialAudioMode.ToString() },
                    { "IsANCForCallsEnabled", _isAncForCallsEnabled },
                    { "ANCForCallsValue", _ancForCallsValue },
                };
            }
        }

        /// <summary>
        /// Only the mode is set, so IsANCForCallsEnabled is reported as false and ANCForCallsValue
        /// as 0.
        /// </summary>
        public static SpatialCallsAnalyticsMessage SpatialModeForCallsChanged(ProductInfo productInfo, SpatialAudioValues.SpatialAudioMode spatialAudioMode)
        {
            return new SpatialCallsAnalyticsMessage(productInfo, spatialAudioMode);
        }

        public static SpatialCallsAnalyticsMessage ANCForCallsChanged(ProductInfo productInfo, bool isAncForCallsEnabled)
        {
            return new SpatialCallsAnalyticsMessage(productInfo, isAncForCallsEnabled);
        }

        /// <summary>
        /// Differs from ANCForCallsChanged only in argument type. For example,
        /// ANCForCallsValueChanged(info, 3) yields ANCForCallsValue 3 with IsANCForCallsEnabled
        /// false.
        /// </summary>
        public static SpatialCallsAnalyticsMessage ANCForCallsValueChanged(ProductInfo productInfo, int ancForCallsValue)
        {
            return new SpatialCallsAnalyticsMessage(productInfo, ancForCallsValue);
        }
    }
}
