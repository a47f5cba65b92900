/*
 * Builds standby analytics events that record whether one product or all products were put in
 * standby, or whether one product was rebooted.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class StandbyAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly string? _singleOrAll;

    public StandbyAnalyticsMessageBase(ProductInfo? productInfo, string? singleOrAll = "", string propertyName = "", int selectedTimerInSeconds = 5 //Default speaker timer in seconds
    ) : base(productInfo, AnalyticTypes.Standby)
    {
        _singleOrAll = singleOrAll;
    }

    public static StandbyAnalyticsMessageBase SingleStandby(ProductInfo? product)
    {
        return new(product, "Single");
    }

    /// <summary>
    /// No single product applies when all products go to standby, so a null ProductInfo is passed.
    /// </summary>
    public static StandbyAnalyticsMessageBase AllStandby()
    {
        return new(null, "All");
    }

    public static StandbyAnalyticsMessageBase ProductReboot(ProductInfo? product)
    {
        return new(product, "SingleReboot");
    }

    /// <summary>
    /// SingleOrAll holds Single, All or SingleReboot when set by the factories; a direct call
    /// without that argument sends an empty string.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new() { { "SingleOrAll", _singleOrAll } };
}
