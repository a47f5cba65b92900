/*
 * Reports which GvaSetup phase was reached by sending the phase string as Phase; Personalize
 * builds a new instance on each read.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class GvaSetupAnalyticsMessage : AnalyticsMessage
{
    private readonly string _phase;

    public GvaSetupAnalyticsMessage(string phase)
        : base(AnalyticTypes.GvaSetup)
    {
        _phase = phase;
    }

    public static GvaSetupAnalyticsMessage Personalize => new GvaSetupAnalyticsMessage("Personalize");

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Phase", _phase },
    };
}
