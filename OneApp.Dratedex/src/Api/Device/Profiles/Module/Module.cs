using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Module;

public class Module
{
    [JsonPropertyName("friendlyName")]
    public string? FriendlyName { get; set; }

    [JsonPropertyName("application")]
    public ModuleApplication? Application { get; set; }

    [JsonPropertyName("bootloader")]
    public ModuleBootloader? Bootloader { get; set; }

    [JsonPropertyName("hardware")]
    public ModuleHardware? Hardware { get; set; }
}
