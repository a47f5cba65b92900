/*
 * Combines several IProductFeature checks into one that passes only when every wrapped check
 * passes for the same inputs.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;

namespace OneApp.Core.Models.Feature;

public class CompositeAndFeature : IProductFeature
{
    private readonly IProductFeature[] _features;

    public CompositeAndFeature(params IProductFeature[] features)
    {
        _features = features;
    }

    public bool IsEnabled(ProductInfo productInfo, ProductType? productType = null)
    {
        // All stops at the first false and returns true on an empty array, so a composite built
        // with no features is always enabled.
        return _features.All(f => f.IsEnabled(productInfo, productType));
    }
}
