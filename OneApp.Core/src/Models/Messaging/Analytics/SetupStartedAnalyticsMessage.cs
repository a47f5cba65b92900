/*
 * Reports that a setup started, with where it was started from, the product and the product setup.
 * It is not tied to a ProductInfo, so the product is given as a string.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Messaging.Analytics;

public class SetupStartedAnalyticsMessage : AnalyticsMessage
{
    private readonly string _startType;
    private readonly string _product;
    private readonly string _productSetup;

    public SetupStartedAnalyticsMessage(string startType, string product, string productSetup)
        : base(AnalyticTypes.SetupStarted)
    {
        _startType = startType;
        _product = product;
        _productSetup = productSetup;
    }

    /// <summary>
    /// Its three keys are added here rather than through GetProperties, and no product type keys
    /// are added.
    /// </summary>
    public override void AddAdditionalBaseProperties(Dictionary<string, JsonNode> properties)
    {
        properties.Add("From", _startType);
        properties.Add("Product", _product);
        properties.Add("ProductSetup", _productSetup);
    }
}
