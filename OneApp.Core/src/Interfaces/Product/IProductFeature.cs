/*
 * Decides whether a feature is enabled from product info and product type.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Product;

public interface IProductFeature
{
    bool IsEnabled(ProductInfo productInfo, ProductType productType);
}
