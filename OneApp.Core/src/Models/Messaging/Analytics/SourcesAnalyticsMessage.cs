/*
 * Reports a change to the default source mapping, with the listening mode, the listening position
 * and whether the input is HDMI. DefaultMappingChanged is the only factory, but the public
 * constructor accepts any event type.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class SourcesAnalyticsMessage : AnalyticsMessage
{
    private string _listeningMode;
    private string _listeningPosition;
    private bool _isHdmiInput;

    public SourcesAnalyticsMessage(AnalyticTypes eventType, string listeningMode, string listeningPosition, bool isHdmiInput)
        : base(eventType)
    {
        _listeningMode = listeningMode;
        _listeningPosition = listeningPosition;
        _isHdmiInput = isHdmiInput;
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "ListeningPosition", _listeningPosition },
        { "ListeningMode", _listeningMode },
        { "IsHDMIInput", _isHdmiInput }
    };

    /// <summary>
    /// Passes its three arguments through unchanged under the DefaultMappingChanged event type.
    /// </summary>
    public static SourcesAnalyticsMessage DefaultMappingChanged(string listeningMode, string listeningPosition, bool isHdmiInput) =>
        new SourcesAnalyticsMessage(AnalyticTypes.DefaultMappingChanged, listeningMode, listeningPosition, isHdmiInput);
}
