/*
 * Maps the JSON connectionState value onto the IotStatus property Status.
 */
using OneApp.Core.Enums.ProductControl;
using System.Text.Json.Serialization;

namespace OneApp.Cloud.DTO.Product;

public class ProductIoTStatusDto
{
    [JsonPropertyName("connectionState")]
    public IotStatus Status { get; set; }
}
