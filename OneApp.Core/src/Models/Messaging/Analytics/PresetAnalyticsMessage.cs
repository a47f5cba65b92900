/*
 * Reports a PresetSelected event with the source the preset came from and the number of presets,
 * which is sent under the key Presets.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class PresetAnalyticsMessage : AnalyticsMessage
{
    private readonly string _source;
    private readonly int _numberOfPresets;

    public PresetAnalyticsMessage(string source, int numberOfPresets)
        : base(AnalyticTypes.PresetSelected)
    {
        _source = source;
        _numberOfPresets = numberOfPresets;
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Source", _source },
        { "Presets", _numberOfPresets }
    };
}
