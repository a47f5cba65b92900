using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Info;

public class ProductId
{
    [JsonPropertyName("productType")]
    public string? ProductType { get; set; }

    [JsonPropertyName("typeNumber")]
    public string? TypeNumber { get; set; }

    [JsonPropertyName("itemNumber")]
    public string? ItemNumber { get; set; }

    [JsonPropertyName("serialNumber")]
    public string? SerialNumber { get; set; }
}
