using System.Text.Json.Nodes;

namespace OneApp.Core.Models.Product.Analytics;

/// <summary>
/// One analytics event as it is sent: its name, where and when it happened, and its properties.
/// </summary>
public class AnalyticsEvent
{
    public string? EventName { get; set; }

    /// <summary>
    /// The app's device id, or the product's serial number for an event a product logged.
    /// </summary>
    public string? DeviceId { get; set; }

    public string? SwVersion { get; set; }

    public DateTime Time { get; set; }

    public string? TypeNumber { get; set; }

    public Dictionary<string, JsonNode?>? Properties { get; set; }
}
