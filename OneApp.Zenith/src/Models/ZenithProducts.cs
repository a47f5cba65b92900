using OneApp.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Zenith.Models;

/// <summary>
/// Catalogue of the supported Zenith product types, each one exposed as a property.
/// </summary>
public class ZenithProducts
{
    public ProductType T38 { get; internal set; }

    /// <summary>
    /// Every public ProductType property, in declaration order; unset ones are null entries.
    /// </summary>
    public List<ProductType> ToList()
    {
        return typeof(ZenithProducts).GetProperties()
            .Where(x => x.PropertyType == typeof(ProductType))
            .Select(x => x.GetValue(this) as ProductType)
            .ToList();
    }
}
