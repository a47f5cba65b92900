using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Device.Profiles.LogReporting;

/// <summary>
/// The body that starts or cancels a manual log upload.
/// </summary>
public class ManualLogReportingCommand
{
    [JsonPropertyName("action")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<Action>))]
    public Action Action { get; set; }

    [JsonPropertyName("sessionKey")]
    public string? SessionKey { get; set; }

    [JsonPropertyName("reference")]
    public string? Reference { get; set; }

    [JsonPropertyName("comments")]
    public string? Comments { get; set; }
}
