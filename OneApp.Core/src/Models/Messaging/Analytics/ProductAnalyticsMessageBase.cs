/*
 * Reports product events with a product count and an optional failure area. All three factories
 * report ProductAddedFailed with a count of 0 and differ only in the Area string. Two of them
 * allow a null product, and then the base class adds no product type keys.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class ProductAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly int _productCount;
    private readonly string _failureArea;

    public ProductAnalyticsMessageBase(
        ProductInfo productInfo,
        AnalyticTypes analyticType,
        int productCount,
        string failureArea = null)
        : base(productInfo, analyticType)
    {
        _productCount = productCount;
        _failureArea = failureArea;
    }

    /// <summary>
    /// Area is always added, even when failureArea was left at the constructor's null default.
    /// </summary>
    public override Dictionary<string,JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "ProductCount", _productCount },
        { "Area", _failureArea }
    };

    public static ProductAnalyticsMessageBase ProductAddToAccountFailed(ProductInfo productInfo) => new ProductAnalyticsMessageBase(productInfo, AnalyticTypes.ProductAddedFailed, 0, "FailedToAddToAccount");

    public static ProductAnalyticsMessageBase BleWifiListFailed(ProductInfo productInfo = null) => new ProductAnalyticsMessageBase(productInfo, AnalyticTypes.ProductAddedFailed, 0, "BleWifiList");

    public static ProductAnalyticsMessageBase DiscoverFailed(ProductInfo productInfo = null) => new ProductAnalyticsMessageBase(productInfo, AnalyticTypes.ProductAddedFailed, 0, "DiscoverAfterBleFailed");
}
