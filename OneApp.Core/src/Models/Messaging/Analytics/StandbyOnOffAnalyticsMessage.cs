/*
 * Records a product's standby setting as an analytics event with one boolean property,
 * StandbyOnOffEnabled.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class StandbyOnOffAnalyticsMessage : ProductSpecificAnalyticsMessageBase
{
    private readonly bool _isStandbyOn;

    public StandbyOnOffAnalyticsMessage(ProductInfo productInfo, bool isStandbyOn) : base(productInfo, AnalyticTypes.StandbyOnOff)
    {
        _isStandbyOn = isStandbyOn;
    }

    /// <summary>
    /// A fresh dictionary is built on every read, mapping StandbyOnOffEnabled to the flag.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new() { { "StandbyOnOffEnabled", _isStandbyOn } };
}
