/*
 * Material and colour entries for a product type. MaterialInformationListDto holds the type number
 * together with its list of MaterialInformationDto entries.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product.ProductColor
{
    internal class MaterialInformationDto
    {
        /// <summary>
        /// This is nullable so that a missing or null code stays distinct from code 0, and Color
        /// below works the same way.
        /// </summary>
        [JsonPropertyName("material")]
        public int? Material { get; set; }

        [JsonPropertyName("materialDescription")]
        public string MaterialDescription { get; set; }

        [JsonPropertyName("product")]
        public string Product { get; set; }

        [JsonPropertyName("color")]
        public int? Color { get; set; }

        [JsonPropertyName("colorDescription")]
        public string ColorDescription { get; set; }

        [JsonPropertyName("colorLabel")]
        public string ColorLabel { get; set; }

        [JsonPropertyName("colorHex")]
        public string ColorHex { get; set; }
    }

    internal class MaterialInformationListDto
    {
        [JsonPropertyName("productTypeNumber")]
        public int ProductTypeNumber { get; set; }

        /// <summary>
        /// The JSON name productMaterials maps to Materials, and the list is null when the field is
        /// absent.
        /// </summary>
        [JsonPropertyName("productMaterials")]
        public List<MaterialInformationDto> Materials { get; set; }
    }
}
