using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Capability
{
	/// <summary>
	/// Characteristics of ItemNumber feature when setting up a product
	/// </summary>
	public struct ItemNumberCapabilities
    { 
        /// <summary>
        /// Should an item number be checked against the product type
        /// </summary>
		public bool RequireItemNumberCheck { get; set; }

		/// <summary>
		/// Sorted dictionary of itemnumber and product name. key is string instead of int to accommodate alphabetic characters in an itemnumber
		/// </summary>
		public Dictionary<string, string> ItemNumbers { get; set; }
	}
}
