/*
 * Resolves a product type from product info by delegating directly to the factory, adding no logic
 * of its own.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;

namespace OneApp.Managers
{
    internal class ProductTypeManager : IProductTypeManager
    {
        public ProductType GetProductType(ProductInfo productInfo)
        {
            return ProductTypeFactory.GetByProductInfo(productInfo);
        }
    }
}
