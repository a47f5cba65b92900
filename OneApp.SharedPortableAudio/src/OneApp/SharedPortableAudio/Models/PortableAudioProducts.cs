/*
 * Keeps one ProductType slot per supported model, so code can refer to a model by property instead
 * of searching a collection. Nearly every setter is internal, so these slots are filled from
 * inside this assembly and read anywhere else. ToList uses reflection to turn the slots into a
 * list. Adding or removing a ProductType property therefore changes that list with no further
 * edits.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Product;

namespace OneApp.SharedPortableAudio.Models
{
    public class PortableAudioProducts
    {
        /// <summary>
        /// Each of these slots is null until it is assigned, and ToList carries that null into its
        /// result.
        /// </summary>
        public ProductType TelveRoA1 { get; internal set; }
        public ProductType TelveRoA2 { get; internal set; }
        public ProductType TelveRoA2MKII { get; internal set; }
        public ProductType TelveRoP2 { get; internal set; }
		public ProductType TelveRoP2b { get; set; }
		public ProductType TelveRoP6 { get; internal set; }
        public ProductType TelveRoS3 { get; internal set; }
        public ProductType Beolit15 { get; internal set; }
        public ProductType Beolit17 { get; internal set; }
        public ProductType TelveRoH4 { get; internal set; }
		public ProductType TelveRoH5 { get; internal set; }
		public ProductType TelveRoH7 { get; internal set; }
		public ProductType TelveRoH8 { get; internal set; }
		public ProductType TelveRoH9 { get; internal set; }
		public ProductType TelveRoH8I { get; internal set; }
		public ProductType TelveRoH9I { get; internal set; }
        public ProductType TelveRoE6 { get; internal set; }
        public ProductType TelveRoE6Motion { get; internal set; }
        public ProductType TelveRoE8 { get; internal set; }
        public ProductType TelveRoE8MKII { get; internal set; }
        public ProductType TelveRoE8MKIIMotion { get; internal set; }
        public ProductType TelveRoEarset { get; internal set; }

        public ProductType TelveRoH93Gen { get; internal set; }
        public ProductType TelveRoE8MKIII { get; internal set; }
        public ProductType TelveRoH4MKII { get; internal set; }
        public ProductType DP8 { get; internal set; }
		public ProductType TelveRoDH3 { get; internal set; }
        public ProductType TelveRoE8Sport { get; internal set; }
        public ProductType TelveRoE6Sport { get; internal set; }
        public ProductType TelveRoH93GenNonGva { get; internal set; }
        public ProductType TelveRoH4MKIINonGva { get; internal set; }
        public ProductType TelveRoE8SportRenrenor { get; internal set; }
		public ProductType Beolit20 { get; internal set; }
        public ProductType DP3 { get; internal set; }
        public ProductType DH2 { get; internal set; }
        public ProductType DH5 { get; internal set; }
        public ProductType DE9 { get; internal set; }
        public ProductType DE10 { get; internal set; }
        public ProductType DE10_WFH_UC { get; internal set; }
        public ProductType DE10_WFH_MS { get; internal set; }
        public ProductType DE10_Calranex_950 { get; internal set; }
        public ProductType DE10_Calranex_950_MS { get; internal set; }
        public ProductType DE11 { get; internal set; }
        public ProductType DE14 { get; internal set; }
        public ProductType DH2PS  { get; internal set; }
        public ProductType Calranex980 { get; internal set; }
        public ProductType TortaniaPortalMS { get; internal set; }
        public ProductType TortaniaPortalUC { get; internal set; }
        public ProductType DH14 { get; internal set; }
        public ProductType DE16 { get; internal set; }
        public ProductType DP9 { get; internal set; }

        /// <summary>
        /// The Where filter matches the declared property type exactly, so a property declared as a
        /// subclass of ProductType would be left out, while the as cast simply passes ProductType
        /// values through. GetProperties with no binding flags returns public static properties as
        /// well as instance ones. GetValue(this) also works for a static property, so such a
        /// property would be included too.
        /// </summary>
        public List<ProductType> ToList()
        {
            // Reflection returns every public ProductType property, including TelveRoP2b with
            // its public setter. A property that was never assigned comes back as null, so callers
            // may need to skip nulls. GetProperties gives no guaranteed order, so the list order
            // should not be relied on.
            return typeof(PortableAudioProducts)
                .GetProperties()
                .Where(x => x.PropertyType == typeof(ProductType))
                .Select(x => x.GetValue(this) as ProductType)
                .ToList();
        }
    }
}
