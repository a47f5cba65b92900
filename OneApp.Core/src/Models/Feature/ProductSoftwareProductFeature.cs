using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Core.Models.Feature
{

	/// <summary>
	/// Enabled when the product's software family is one of those given, regardless of version.
	/// </summary>
	public class ProductSoftwareProductFeature : IProductFeature
    {
        private readonly HashSet<ProductSoftware> _productSoftwares;

        public ProductSoftwareProductFeature(params ProductSoftware[] productSoftwares)
		{
            // Duplicate families collapse in the set.
            _productSoftwares = new HashSet<ProductSoftware>(productSoftwares);
		}

        public bool IsEnabled(ProductInfo productInfo, ProductType productType)
        {
            // A missing product type always disables the feature.
            return productType != null && _productSoftwares.Contains(productType.ProductSoftware);
        }

        public override string ToString()
        {
            return string.Join(",", _productSoftwares) ?? "";
        }
    }
}
