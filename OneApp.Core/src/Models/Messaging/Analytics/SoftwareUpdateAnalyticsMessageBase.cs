/*
 * Reports the progress of a product's software update as a single Status string. The three
 * factories are the usual way to build one and pass "Started", "Success" or "Failed". The public
 * constructor accepts any status text.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class SoftwareUpdateAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly string _status;  // "Started", "Success" or "Failed"

    public SoftwareUpdateAnalyticsMessageBase(ProductInfo productInfo, string status) : base(productInfo, AnalyticTypes.SoftwareUpdatePortableAudio)
    {
        _status = status;
    }

    /// <summary>
    /// Status is sent alongside the product type keys the base class adds.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "Status", _status }
    };

    public static SoftwareUpdateAnalyticsMessageBase Started(ProductInfo productInfo) => new SoftwareUpdateAnalyticsMessageBase(productInfo, "Started");

    public static SoftwareUpdateAnalyticsMessageBase Success(ProductInfo productInfo) => new SoftwareUpdateAnalyticsMessageBase(productInfo, "Success");

    public static SoftwareUpdateAnalyticsMessageBase Failed(ProductInfo productInfo) => new SoftwareUpdateAnalyticsMessageBase(productInfo, "Failed");
}
