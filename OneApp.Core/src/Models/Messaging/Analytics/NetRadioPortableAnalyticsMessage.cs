/*
 * Reports a NetRadioPortableAnalyticsMessage event with one ProductType property, which is
 * "PhoneSpeaker" unless the caller passes another product type.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class NetRadioPortableAnalyticsMessage : AnalyticsMessage
{
    private readonly string _productType;

    public NetRadioPortableAnalyticsMessage(string productType = "PhoneSpeaker")
        : base(AnalyticTypes.NetRadioPortableAnalyticsMessage)
    {
        _productType = productType;
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "ProductType", _productType }
    };
}
