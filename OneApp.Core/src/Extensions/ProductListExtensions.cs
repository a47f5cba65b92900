/*
 * Filters a product sequence lazily down to products whose type capabilities report UWB support.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Extensions;

public static class ProductListExtensions
{
    public static IEnumerable<IProduct> UwbProducts(this IEnumerable<IProduct> products) =>
        products.Where(x => x.ProductType.Capabilities.TypeCapabilities.SupportsUwb);
}
