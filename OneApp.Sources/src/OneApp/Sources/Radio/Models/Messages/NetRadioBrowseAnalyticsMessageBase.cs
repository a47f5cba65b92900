/*
 * An analytics message that records a radio browsing action and the name of the browse level.
 * GetProperties builds a fresh dictionary on each read, with the action's text under "Action" and
 * the level name under "Name".
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;

namespace OneApp.Sources.Radio.Models.Messages;

public class NetRadioBrowseAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    public NetRadioBrowseAnalyticsMessageBase(ProductInfo productInfo, RadioAction action, string levelName)
        : base(productInfo, AnalyticTypes.Source)
    {
        _action = action;
        _levelName = levelName;
    }
    
    public enum RadioAction {Navigate, Play, More}
    
    private readonly RadioAction _action;
    private readonly string _levelName;

    public override Dictionary<string, JsonNode> GetProperties => new()
    {
        {"Action", Convert(_action)},
        {"Name", _levelName}
    };
    
    /// <summary>
    /// Enum values outside the three named ones map to "Unknown".
    /// </summary>
    private JsonNode Convert(RadioAction action) => action switch
    {
        RadioAction.Navigate => "Navigate",
        RadioAction.Play => "Play",
        RadioAction.More => "More",
        _ => "Unknown"
    };
}
