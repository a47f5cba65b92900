/*
 * Ordered list of strings under "productorder", equal by content and order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

internal class ProductOrderDto
{
    [JsonPropertyName("productorder")]
    public List<string> ProductOrder { get; set; } = [];

    public override bool Equals(object obj)
    {
        // SequenceEqual throws if either list is null, for example after a JSON null.
        return obj is ProductOrderDto q && ProductOrder.SequenceEqual(q.ProductOrder);
    }

    public override int GetHashCode()
    {
        // Folds from 17 as h*397 XOR each string's hash, counting null entries as 0. One entry
        // gives 6749 ^ hash, and a null list gives 0.
        return ProductOrder?.Aggregate(17, (h, s) => unchecked((h * 397) ^ (s?.GetHashCode() ?? 0))) ?? 0;
    }
}
