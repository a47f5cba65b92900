using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Product.Analytics;

/// <summary>
/// One analytics event as queued and sent to the cloud.
/// </summary>
public class AnalyticsEvent
{
    public string EventName { get; set; }
    public string SwVersion { get; set; }
    public string DeviceId { get; set; }
    public DateTime Time { get; set; }
    public string TypeNumber { get; set; }
    public Dictionary<string, JsonNode?> Properties { get; set; }
}
