using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Module;

public class ModuleHardware
{
    [JsonPropertyName("version")]
    public string? Version { get; set; }

    [JsonPropertyName("type")]
    public string? Type { get; set; }

    [JsonPropertyName("item")]
    public string? Item { get; set; }

    [JsonPropertyName("serial")]
    public string? Serial { get; set; }

    [JsonPropertyName("bom")]
    public string? Bom { get; set; }

    [JsonPropertyName("pcb")]
    public string? Pcb { get; set; }

    [JsonPropertyName("variant")]
    public string? Variant { get; set; }

    [JsonPropertyName("mac")]
    public string? Mac { get; set; }
}
