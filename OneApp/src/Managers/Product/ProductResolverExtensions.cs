/*
 * Collects the distinct product types of the list's products, compared by ProductType equality,
 * into a read-only collection.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Managers.Product
{
	public static class ProductResolverExtensions
	{
		public static IReadOnlyCollection<ProductType> GetProductTypes(this IProductList resolver)
		{
			return resolver.Products.Select(x => x.ProductType).Distinct().ToList();
		}
	}
}
