/*
 * Reports whether a product's play/pause feature, which the event type also calls wear detection,
 * is switched on, as one boolean property added to the base class's product type keys.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class PlayPauseOnOffAnalyticsMessage : ProductSpecificAnalyticsMessageBase
{
    private readonly bool _isPlayPauseOn;

    public PlayPauseOnOffAnalyticsMessage(ProductInfo productInfo, bool isPlayPauseOn)
        : base(productInfo, AnalyticTypes.PlayPauseOnOffAkaWearDetection)
    {
        _isPlayPauseOn = isPlayPauseOn;
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "PlayPauseOnOffAKAWearDetectionEnabled", _isPlayPauseOn }
    };
}
