/*
 * Models a zone that groups products. Products hold live objects and are left out of JSON, while
 * ProductSerials is serialized. Equality depends on Id alone.
 */
using OneApp.Core.Models.Common;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Core.Interfaces;

namespace OneApp.Core.Models.Location
{
    public class ZoneItem : Equatable<ZoneItem>
    {
        /// <summary>
        /// Stays null until Products is assigned; the getter does not create a list.
        /// </summary>
        private List<IProduct> _products;

        /// <summary>
        /// System.Text.Json binds the id and name parameters to the matching Id and Name
        /// properties.
        /// </summary>
        [JsonConstructor]
        public ZoneItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Id becomes string.Empty, so all zones built this way compare equal until they get an id.
        /// </summary>
        public ZoneItem(string name) : this(string.Empty, name)
        {
        }

        public string Id { get; set; }
        public string Name { get; set; }
        
        [JsonIgnore]
        public List<IProduct> Products
        {
            get => _products;
            set => _products = value ?? new List<IProduct>(); // To guard against null set.
        }
        public Dictionary<string, string> Metadata { get; set; }
        public List<string> ProductSerials { get; set; } = new List<string>();

        /// <summary>
        /// Only Id counts: zones "a"/"Kitchen" and "a"/"Hall" are equal, and a null other matches
        /// only a zone whose Id is null.
        /// </summary>
        public override bool Equals(ZoneItem other)
        {
            return other?.Id == Id;
        }
    }
}
