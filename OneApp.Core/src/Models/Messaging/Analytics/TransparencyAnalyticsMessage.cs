/*
 * Records a transparency mode change as an analytics event with a single Mode property that holds
 * the given string.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class TransparencyAnalyticsMessage : AnalyticsMessage
{
    private readonly string _mode;

    public TransparencyAnalyticsMessage(string mode) : base(AnalyticTypes.Transparency)
    {
        _mode = mode;
    }

    public override Dictionary<string, JsonNode> GetProperties => new() { { "Mode", _mode } };
}
