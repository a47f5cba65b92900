/*
 * Reports that playback started on a product from a given source. The static PlaybackStarted
 * factory is a plain shortcut for the constructor, and the product type keys come from the base
 * class.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class PlaybackStartedAnalyticsMessage : ProductSpecificAnalyticsMessageBase
{
    private readonly string _source;

    public PlaybackStartedAnalyticsMessage(ProductInfo productInfo, string source)
        : base(productInfo, AnalyticTypes.PlaybackStarted)
    {
        _source = source;
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Source", _source }
    };

    public static PlaybackStartedAnalyticsMessage PlaybackStarted(ProductInfo productInfo, string source) => new PlaybackStartedAnalyticsMessage(productInfo, source);
}
