/*
 * Maps Dolby and multichannel input signal indicators to camelCase strings. Unknown is zero with
 * no string attribute, so it is the value of any unset field.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<DolbyIndicator>))]
public enum DolbyIndicator
{
    Unknown = 0,

    [JsonPropertyName("dolbyAtmos")]
    [EnumMember(Value = "dolbyAtmos")]
    DolbyAtmos,

    [JsonPropertyName("dolbySurround")]
    [EnumMember(Value = "dolbySurround")]
    DolbySurround,

    [JsonPropertyName("dolbyDigital")]
    [EnumMember(Value = "dolbyDigital")]
    DolbyDigital,

    [JsonPropertyName("dolbyDigitalPlus")]
    [EnumMember(Value = "dolbyDigitalPlus")]
    DolbyDigitalPlus,

    /// <summary>
    /// Acronyms stay upper case inside the strings, as in dolbyTrueHD and multiChannelPCM. They
    /// therefore differ from plain camelCase and must be kept as written.
    /// </summary>
    [JsonPropertyName("dolbyTrueHD")]
    [EnumMember(Value = "dolbyTrueHD")]
    DolbyTrueHD,

    [JsonPropertyName("multiChannelPCM")]
    [EnumMember(Value = "multiChannelPCM")]
    MultiChannelPCM
}
