using System;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Module;

public class ModuleBootloader
{
    [JsonPropertyName("version")]
    public string? Version { get; set; }

    [JsonPropertyName("buildDate")]
    public DateTime? BuildDate { get; set; }
}
