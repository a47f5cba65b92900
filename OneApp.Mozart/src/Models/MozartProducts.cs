/*
 * Holds one ProductType per known product model as properties settable only inside the assembly.
 * ToList gathers every ProductType-typed property by reflection, so a newly added property is
 * included without other changes.
 */
using OneApp.Core.Models.Product;
using OneApp.Mozart.Factories;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace OneApp.Mozart.Models
{
	public class MozartProducts
	{
		public ProductType Paris { get; internal set; }
		public ProductType ParisGVA { get; internal set; }
		public ProductType NewYorkGVA { get; internal set; }
		public ProductType NewYork { get; internal set; }
		public ProductType S58 { get; internal set; }
		public ProductType Tokyo { get; internal set; }
		public ProductType TokyoGVA { get; internal set; }
		public ProductType CA44 { get; internal set; }
		public ProductType CA33 { get; internal set; }
		public ProductType HARMONY_2GEN { get; internal set; }
		public ProductType JALNORO_2_3GEN { get; internal set; }
		public ProductType JALNORO_A9_5GEN { get; internal set; }
		public ProductType Jalnoro_A5 { get; internal set; }
		public ProductType EZ4 { get; internal set; }
		public ProductType Seoul { get; internal set; }
		
		public List<ProductType> ToList()
		{
			// Reflection on typeof(MozartProducts) lists only this class's public properties. Any
			// that were never set appear as null entries. .NET does not guarantee the order
			// GetProperties returns, so callers should not rely on list position.
			return typeof(MozartProducts).GetProperties()
				.Where(x => x.PropertyType == typeof(ProductType))
				.Select(x => x.GetValue(this) as ProductType)
				.ToList();
		}
	}
}
