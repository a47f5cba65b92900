/*
 * Maps a ProductInfo to its ProductType.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces;

public interface IProductTypeManager
{
    ProductType GetProductType(ProductInfo productInfo);
}
