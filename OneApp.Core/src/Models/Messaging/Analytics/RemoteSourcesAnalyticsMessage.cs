/*
 * Reports use of the remote source list, sending the RemoteEvent name as EventName, for example
 * "Open" or "Rearrange".
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Messaging.Analytics;

public class RemoteSourcesAnalyticsMessage : AnalyticsMessage
{
    private readonly RemoteEvent _remoteEvent;

    public RemoteSourcesAnalyticsMessage(RemoteEvent remoteEvent)
        : base(AnalyticTypes.RemoteSourcesAnalytics)
    {
        _remoteEvent = remoteEvent;
    }

    public enum RemoteEvent
    {
        Open,
        Rearrange
    }

    /// <summary>
    /// ToString gives the enum member's name, so renaming a member changes the reported value.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "EventName", _remoteEvent.ToString() }
    };

    /// <summary>
    /// Starting a rearrange is reported as Open, and finishing it is reported as Rearrange.
    /// </summary>
    public static RemoteSourcesAnalyticsMessage
        CreateSourceListRearrangeStartedMessage() => new RemoteSourcesAnalyticsMessage(RemoteEvent.Open);

    public static RemoteSourcesAnalyticsMessage
        CreateSourceListRearrangedMessage() => new RemoteSourcesAnalyticsMessage(RemoteEvent.Rearrange);
}
