using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics.SweetSpot;

/// <summary>
/// Common base for sweet-spot events. It adds the product software version to the base properties
/// when one is known.
/// </summary>
public class FlexibleSweetSpotAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
{
    private const string ProductVersionKey = "MozartSoftwareVersion";
    private readonly string _productVersion;

    /// <summary>
    /// Analytics on SweetSpot features
    /// </summary>
    /// <param name="product">The product this event originated from.
    /// It is required that the product is <see cref="OneApp.Core.Extensions.ProductExtensions.IsMozartProduct(IProduct)"/>.
    /// If the product is not, it will raise an error.</param>
    /// <param name="eventType">Type of event (not including the SweetSpot base prefix.</param>
    /// <exception cref="System.NotSupportedException">Thrown if the product is not a Mozart product.</exception>
    protected FlexibleSweetSpotAnalyticsMessageBase(IProduct product, AnalyticTypes eventType)
        : base(product.ProductInfo, eventType)
    {
        // Rejects products that are not Mozart products before any further setup, so no event
        // exists for them.
        if (product.IsMozartProduct() == false)
        {
            throw new System.NotSupportedException($"{nameof(FlexibleSweetSpotAnalyticsMessageBase)} only supports Mozart products. {product.LogName} is not a Mozart product");
        }
        // ProductInfo may be null here, and then no version is added.
        _productVersion = product.ProductInfo?.SoftwareVersion;
    }

    public override void AddAdditionalBaseProperties(Dictionary<string, JsonNode> properties)
    {
        base.AddAdditionalBaseProperties(properties);

        // An empty or missing version leaves the key out rather than sending a blank value.
        if (!string.IsNullOrEmpty(_productVersion))
        {
            properties.Add(ProductVersionKey, _productVersion);
        }
    }
}
