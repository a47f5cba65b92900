using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Info;

public class DevicePeripheral
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    [JsonPropertyName("type")]
    public string? Type { get; set; }

    [JsonPropertyName("productId")]
    public ProductId? ProductId { get; set; }
}
