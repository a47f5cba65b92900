/*
 * Maps software update failure codes to camelCase strings. Unknown is zero with no string
 * attribute, while unspecifiedError is its own member, so an unset value and an unspecified error
 * stay distinct.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Types;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<SoftwareUpdateErrorCode>))]
public enum SoftwareUpdateErrorCode
{
    Unknown = 0,

    [EnumMember(Value = "loginError")]
    [JsonPropertyName("loginError")]
    LoginError,

    [EnumMember(Value = "networkError")]
    [JsonPropertyName("networkError")]
    NetworkError,

    [EnumMember(Value = "imageError")]
    [JsonPropertyName("imageError")]
    ImageError,

    [EnumMember(Value = "unspecifiedError")]
    [JsonPropertyName("unspecifiedError")]
    UnspecifiedError
}
