/*
 * Builds an analytics message of type MozartWrongProductionTimeStamp that reports a product's
 * serial number and a production timestamp string. The static factory only wraps the constructor.
 * The properties dictionary is rebuilt on each read of GetProperties.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;

namespace GALDALIA.Mobile.Utilities.Messaging.Analytics
{
    public class MozartWrongProductionTimeStampAnalyticsMessage : AnalyticsMessage
    {
        private readonly ProductInfo _productInfo;
        private readonly string _timeStamp;

        public MozartWrongProductionTimeStampAnalyticsMessage(ProductInfo productInfo, string productTimeStamp)
            : base(AnalyticTypes.MozartWrongProductionTimeStamp)
        {
            _productInfo = productInfo;
            _timeStamp = productTimeStamp;
        }

        /// <summary>
        /// productInfo must not be null, since its Serial is read here. A null serial is reported
        /// as "No serial", and the timestamp goes in as given.
        /// </summary>
        public override Dictionary<string, JsonNode> GetProperties => new()
        {
            { "ProductSerialNumber", _productInfo.Serial ?? "No serial" },
            { "ProductionTimeStamp", _timeStamp },
        };
        public static MozartWrongProductionTimeStampAnalyticsMessage RegisterWrongMozartTimeStamp(ProductInfo productInfo, string productTimeStamp)
        {
            return new MozartWrongProductionTimeStampAnalyticsMessage(productInfo, productTimeStamp);
        }
    }
}
