using System;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Profiles.Module;

public class ModuleApplication
{
    [JsonPropertyName("version")]
    public string? Version { get; set; }

    [JsonPropertyName("buildDate")]
    public DateTime? BuildDate { get; set; }

    [JsonPropertyName("vcs")]
    public string? Vcs { get; set; }
}
