/*
 * Result of a shape assignment: the configuration and a status text.
 */
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product.Shape;

internal class ShapeConfigurationAssignmentResultDto
{
    [JsonPropertyName("soundShapeConfiguration")]
    public ShapeConfigurationDto Configuration { get; set; }

    /// <summary>
    /// Stays "Unknown" when the field is absent, but an explicit JSON null sets it to null.
    /// </summary>
    [JsonPropertyName("productInformedStatus")]
    public string Status { get; set; } = "Unknown";
}
