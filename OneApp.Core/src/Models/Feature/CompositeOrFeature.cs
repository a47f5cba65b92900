/*
 * Internal IProductFeature that passes when any wrapped check passes, handing the same product
 * info and type to each.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Feature;

internal class CompositeOrFeature : IProductFeature
{
    private readonly IProductFeature[] _features;

    public CompositeOrFeature(params IProductFeature[] features)
    {
        _features = features;
    }

    public bool IsEnabled(ProductInfo productInfo, ProductType? productType = null)
    {
        // Any stops at the first true and returns false on an empty array, so an empty composite
        // is never enabled.
        return _features.Any(f => f.IsEnabled(productInfo, productType));
    }
}
