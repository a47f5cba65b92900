/*
 * Reports the end of a product setup with its duration in seconds, whether it was aborted and
 * where it was started from. These values are added through AddAdditionalBaseProperties after the
 * product keys, not through GetProperties.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class SetupFinishedAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly double _duration;
    private readonly bool _wasAborted;
    private readonly string _startType;

    public SetupFinishedAnalyticsMessageBase(ProductInfo productInfo, System.TimeSpan duration, bool wasAborted, string startType)
        : base(productInfo, AnalyticTypes.SetupFinished)
    {
        // Stored as total seconds, so 1 minute 30.5 seconds becomes 90.5.
        _duration = duration.TotalSeconds;
        _wasAborted = wasAborted;
        _startType = startType;
    }

    /// <summary>
    /// This extends the base method, so ProductType and ProductTypeNumber are added as well.
    /// </summary>
    public override void AddAdditionalBaseProperties(Dictionary<string, JsonNode> properties)
    {
        base.AddAdditionalBaseProperties(properties);
        properties.Add("Duration", _duration);
        properties.Add("Aborted", _wasAborted);
        properties.Add("From", _startType);
    }
}
