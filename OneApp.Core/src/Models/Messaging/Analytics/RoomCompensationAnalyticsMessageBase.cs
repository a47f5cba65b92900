/*
 * Reports a product's room compensation choice: its placement, whether it was automatic and
 * whether it was made from settings. The constructor is private, so Free and NearWall are the only
 * ways to build one. They fix the placement string to "Free" or "Wall".
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class RoomCompensationAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly string _placement; // Free, Wall
    private readonly bool _automatic; // false is manual
    private readonly bool _isFromSettings;

    private RoomCompensationAnalyticsMessageBase(string placement, bool automatic, bool isFromSettings, ProductInfo productInfo)
        : base(productInfo, AnalyticTypes.RoomCompenensation)
    {
        _placement = placement;
        _automatic = automatic;
        _isFromSettings = isFromSettings;
    }

    /// <summary>
    /// The automatic flag is sent as the text "Automatic" or "Manual", not as a boolean.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Placement", _placement },
        { "FromSettings", _isFromSettings },
        { "Type", _automatic ? "Automatic" : "Manual" }
    };

    public static RoomCompensationAnalyticsMessageBase Free(bool automatic, bool isFromSettings, ProductInfo productInfo) => new RoomCompensationAnalyticsMessageBase("Free", automatic, isFromSettings, productInfo);

    public static RoomCompensationAnalyticsMessageBase NearWall(bool automatic, bool isFromSettings, ProductInfo productInfo) => new RoomCompensationAnalyticsMessageBase("Wall", automatic, isFromSettings, productInfo);

}
