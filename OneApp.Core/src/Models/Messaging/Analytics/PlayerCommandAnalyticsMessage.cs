/*
 * Carries a player command event with its source and product type as plain strings; the caller
 * chooses the event type, since no factories are defined here.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class PlayerCommandAnalyticsMessage : AnalyticsMessage
{
    private readonly string _source;
    private readonly string _productType;

    public PlayerCommandAnalyticsMessage(AnalyticTypes eventType, string source, string productType)
        : base(eventType)
    {
        _source = source;
        _productType = productType;
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Source", _source },
        { "ProductType", _productType }
    };
}
