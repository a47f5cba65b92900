using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Info;

public class BnrSoftware
{
    [JsonPropertyName("version")]
    public string? Version { get; set; }
}
