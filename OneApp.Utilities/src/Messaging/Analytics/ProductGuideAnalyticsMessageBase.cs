/*
 * Builds the analytics event for opening a product guide. The constructor stores the guide and
 * source strings and fixes the event type to ProductGuide, and GetProperties reports them under
 * the keys Guide and From.
 */
using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;

namespace OneApp.Utilities.Messaging.Analytics
{
    /// <summary>
    /// Opening a product guide; both strings are sent unchanged, including null.
    /// </summary>
    public class ProductGuideAnalyticsMessageBase : ProductSpecificAnalyticsMessageBase
    {
        private readonly string _productGuide;
        private readonly string _from;

        public ProductGuideAnalyticsMessageBase(ProductInfo productInfo, string productGuide, string from)
            : base(productInfo, AnalyticTypes.ProductGuide)
        {
            _productGuide = productGuide;
            _from = from;
        }

        public override Dictionary<string, JsonNode> GetProperties
        {
            get
            {
                // A new dictionary is built on every read, so a caller that changes the result
                // does not change what later reads return.
                return new Dictionary<string, JsonNode>
                {
                    { "Guide", _productGuide },
                    { "From", _from },
                };
            }
        }
    }
}
