/*
 * Builds a speaker position analytics event for a product that carries one fixed position label.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class SpeakerPositionAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly string _position;

    public SpeakerPositionAnalyticsMessageBase(ProductInfo productInfo, string position) : base(productInfo, AnalyticTypes.SpeakerPosition)
    {
        _position = position;
    }

    /// <summary>
    /// Each factory passes a fixed label: Wall, Free, Corner or Table.
    /// </summary>
    public static SpeakerPositionAnalyticsMessageBase Wall(ProductInfo productInfo)
    {
        return new(productInfo, "Wall");
    }

    public static SpeakerPositionAnalyticsMessageBase Free(ProductInfo productInfo)
    {
        return new(productInfo, "Free");
    }

    public static SpeakerPositionAnalyticsMessageBase Corner(ProductInfo productInfo)
    {
        return new(productInfo, "Corner");
    }

    public static SpeakerPositionAnalyticsMessageBase Table(ProductInfo productInfo)
    {
        return new(productInfo, "Table");
    }

    /// <summary>
    /// A new dictionary is built on each read, with SpeakerPosition mapped to the stored label.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new() { { "SpeakerPosition", _position } };
}
