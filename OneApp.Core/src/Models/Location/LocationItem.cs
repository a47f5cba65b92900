/*
 * Models a location read from JSON, with zones whose product objects are filled in by resolving
 * stored serial numbers against a product list. Equality rests on Id alone, and Merge refreshes it
 * from a server copy.
 */
using System.Collections.Generic;
using OneApp.Core.Interfaces.Managers;
using System.Linq;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Location
{
    /// <summary>
    /// Represents an geographical location
    /// </summary>
    public class LocationItem : Updatable<LocationItem>
    {
        /// <summary>
        /// Parameterless construction gives empty strings, not nulls, for the three text
        /// properties.
        /// </summary>
        public LocationItem() : this(string.Empty, string.Empty, string.Empty)
        { }

        [JsonConstructor]
        public LocationItem(string id, string name, string countryCode)
        {
            Id         = id;
            Name       = name;
            CountryCode = countryCode;
        }

        
        #region JSON

       [JsonPropertyName("Id")]
        public string Id { get; set; }


        [JsonPropertyName("Name")]
        public string Name { get; set; }

        [JsonPropertyName("CountryCode")]
        public string CountryCode { get; set; }


        [JsonPropertyName("Metadata")]
        public Dictionary<string, string>? Metadata { get; set; }

        [JsonPropertyName("Zones")]
        public List<ZoneItem>? Zones { get; set; }

        #endregion


        [JsonPropertyName("IsSelected")]
        public bool IsSelected { get; set; }

        /// <summary>
        /// Items with the same Id are equal even when names or zones differ.
        /// </summary>
        public override bool Equals(LocationItem? other) => Id == other?.Id;


        public void ResolveProductsInZones(IProductList products)
        {
            if (Zones is { } zones)
            {
                foreach (var z in zones)
                {
                    // Zones already holding Products are skipped, so repeat calls keep earlier
                    // results; serials that resolve to null are dropped.
                    if(z.Products is null && z.ProductSerials is { } productJids )
                    {
                        z.Products =
                            productJids
                                .Select(serialNumber => products.ResolveBySerialNumber(serialNumber))
                                .Where(product => product is not null)
                                .ToList();
                    }
                }
            }
        }


     

        /// <summary>
        /// Id, CountryCode and IsSelected stay as they are; the server's zone list is taken by
        /// reference, not copied.
        /// </summary>
        protected override void Merge(LocationItem fromServer)
        {
            Name       = fromServer.Name;
            Metadata   = fromServer.Metadata;
            Zones      = fromServer.Zones;
        }

        public override string ToString()
        {
            return $"{Name} - {Id}";
        }

    }
}
