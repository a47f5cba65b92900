/*
 * Records whether voice assistant setup was enabled or skipped for a product as an analytics
 * event.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

/// <summary>
/// Analytics object used when a product is vaSupported on CoreSetup and Settings page.
/// </summary>
public class VoiceAssistantSetupMessageBase : ProductSpecificAnalyticsMessageBase
{
    private bool _enabled;

    public VoiceAssistantSetupMessageBase(ProductInfo? productInfo, bool enabled) : base(productInfo, AnalyticTypes.VoiceAssistantSetupPortable)
    {
        _enabled = enabled;
    }

    /// <summary>
    /// Skipped and Enabled map to false and true. Both use the VoiceAssistantSetupPortable type,
    /// and productInfo may be null.
    /// </summary>
    public static VoiceAssistantSetupMessageBase Skipped(ProductInfo? productInfo)
    {
        return new(productInfo, false);
    }

    public static VoiceAssistantSetupMessageBase Enabled(ProductInfo? productInfo)
    {
        return new(productInfo, true);
    }

    /// <summary>
    /// Enabled is the only property sent.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new() { { "Enabled", _enabled } };
}
