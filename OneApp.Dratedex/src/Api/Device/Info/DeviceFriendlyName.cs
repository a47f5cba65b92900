using System.Text.Json;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Device.Info;

/// <summary>
/// The name the user gave the product; Capabilities is present only when it may be changed.
/// </summary>
public class DeviceFriendlyName
{
    [JsonPropertyName("productFriendlyName")]
    public string? ProductFriendlyName { get; set; }

    [JsonPropertyName("_capabilities")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public JsonElement? Capabilities { get; set; }
}
