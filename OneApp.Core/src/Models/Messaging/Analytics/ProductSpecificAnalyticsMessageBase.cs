/*
 * Base for events about a single product. It stores the product and, when the base properties are
 * added, contributes the product's type and type number, so subclasses only supply their own
 * GetProperties.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public abstract class ProductSpecificAnalyticsMessageBase : AnalyticsMessage
{
    private readonly ProductInfo _productInfo;

    public ProductSpecificAnalyticsMessageBase(ProductInfo productInfo, AnalyticTypes eventType)
        : base(eventType)
    {
        _productInfo = productInfo;
    }

    /// <summary>
    /// Subclasses that override this without calling base lose these keys.
    /// </summary>
    public override void AddAdditionalBaseProperties(Dictionary<string,
        JsonNode> properties)
    {
        // A null product adds neither key. Dictionary.Add throws if either key is already present.
        if (_productInfo != null)
        {
            properties.Add("ProductType", _productInfo.ProductType);
            properties.Add("ProductTypeNumber", _productInfo.TypeNumber);
        }
    }
}
