/*
 * Reports a product event chosen by the caller with no properties of its own, so only the product
 * type keys from the base class describe it.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class ProductRemovalAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    public ProductRemovalAnalyticsMessageBase(AnalyticTypes eventType, ProductInfo productInfo) : base(productInfo, eventType)
    {
    }

    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>();
}
