/*
 * Holds a product type record read from JSON and identified by its id string. Equality, hashing
 * and ToString all use only Id, so two records with the same id count as equal even when their
 * other fields differ. Merge overwrites every property with the server's values.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Logging;

namespace OneApp.Core.Models.Product
{
    public class ProductTypeInfo : Updatable<ProductTypeInfo>
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("assetPackageName")]
        public string AssetPackageName { get; set; }

        [JsonPropertyName("isPublic")]
        public bool IsPublic { get; set; }

        [JsonPropertyName("TypeNumbers")]
        public List<int> TypeNumbers { get; set; }

        public override bool Equals(ProductTypeInfo other)
        {
            return Equals(other, o =>
                Equals(Id, o.Id)
            );
        }

        public override int GetHashCode()
        {
            return GetHashCode(Id);
        }

        public override string ToString()
        {
            return Id;
        }

        /// <summary>
        /// The cloud id is the product type's CloudId as 32 hex digits, compared ignoring case.
        /// </summary>
        public bool IdEquals(ProductType productType)
            => productType != null && string.Equals(Id, productType.CloudId.ToString("N"), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Copies the server values wholesale, including Id and any null values. TypeNumbers ends
        /// up as the very same list object as the server copy, so later changes to that list show
        /// through here.
        /// </summary>
        protected override void Merge(ProductTypeInfo fromServer)
        {
            Id = fromServer.Id;
            Name = fromServer.Name;
            AssetPackageName = fromServer.AssetPackageName;
            IsPublic = fromServer.IsPublic;
            TypeNumbers = fromServer.TypeNumbers;
        }
    }
}
