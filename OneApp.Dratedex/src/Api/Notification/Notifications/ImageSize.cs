/*
 * Maps image sizes to the lowercase strings small, medium and large. Small is member zero, so it
 * is the value of any unset field.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Notification.Notifications;

[System.Text.Json.Serialization.JsonConverter(typeof(EnumAsStringWithDefaultConverter<ImageSize>))]
public enum ImageSize
{
    [JsonPropertyName("small")]
    [EnumMember(Value = "small")]
    Small,
    
    [JsonPropertyName("medium")]
    [EnumMember(Value = "medium")]
    Medium,
    
    [JsonPropertyName("large")]
    [EnumMember(Value = "large")]
    Large,
}
