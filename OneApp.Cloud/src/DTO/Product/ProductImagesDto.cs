/*
 * Names a primary and a secondary image asset, plus a flag that selects a shape image.
 */
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

internal class ProductImagesDto
{
    [JsonPropertyName("primaryAsset")]
    public string PrimaryAsset { get; set; }

    [JsonPropertyName("secondaryAsset")]
    public string SecondaryAsset { get; set; }

    [JsonPropertyName("useShapeImage")]
    public bool UseShapeImage { get; set; }
}
