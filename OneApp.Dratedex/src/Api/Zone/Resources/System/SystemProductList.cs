/*
 * Collects the products of one list response and hands the protocol context down to each product,
 * so their delete and modify builders have bound links. ToString gives a one-line summary of the
 * list.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.System
{
    /// <summary>
    /// Product list from /RalvinexZone/System/Products/; each product is bound to the list path.
    /// </summary>
    public class SystemProductList : IBnrObject
    {
        [JsonPropertyName("products")]
        [JsonInclude]
        public List<SystemProduct>? Products { get; private set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            // A missing "products" array leaves nothing to bind and raises no error.
            if (Products != null)
            {
                foreach (var product in Products)
                {
                    product.BindBnrContext(protocolApi, path);
                }
            }
        }

        public override string ToString()
        {
            // Covers both a null list and an empty one. Otherwise each product is formatted with
            // its own ToString and joined with commas.
            if (Products?.Any() != true)
            {
                return "No products";
            }

            return $"Products: {string.Join(", ", Products)}";
        }
    }
}
