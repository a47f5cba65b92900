/*
 * Reports whether a product's friendly name was changed, as a FriendlyName event tied to that
 * product.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class FriendlyNameAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private readonly bool _didChangeName;

    public FriendlyNameAnalyticsMessageBase(ProductInfo productInfo, bool didChangeName)
        : base(productInfo, AnalyticTypes.FriendlyName)
    {
        _didChangeName = didChangeName;
    }

    /// <summary>
    /// Holds only DidChange, because the product type keys come from the base class's
    /// AddAdditionalBaseProperties.
    /// </summary>
    public override Dictionary<string, JsonNode> GetProperties => new Dictionary<string, JsonNode>
    {
        { "DidChange", _didChangeName }
    };
}
