using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Info;

public class DeviceHardware
{
    [JsonPropertyName("mac")]
    public string? Mac { get; set; }
}
