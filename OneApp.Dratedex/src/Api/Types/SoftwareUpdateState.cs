/*
 * Maps software update progress states to camelCase strings.
 */
using System.Text.Json.Serialization;
using OneApp.Converters;
using System.Runtime.Serialization;

namespace OneApp.Dratedex.Api.Types;

[JsonConverter(typeof(EnumAsStringWithDefaultConverter<SoftwareUpdateState>))]
public enum SoftwareUpdateState
{
    /// <summary>
    /// Unknown is zero and, unlike the Unknown members of several sibling enums, also has the
    /// string unknown. It can therefore be both an unset value and a received one.
    /// </summary>
    [JsonPropertyName("unknown")]
    [EnumMember(Value = "unknown")]
    Unknown,

    [JsonPropertyName("checkingForUpdates")]
    [EnumMember(Value = "checkingForUpdates")]
    CheckingForUpdates,

    [JsonPropertyName("updateAvailable")]
    [EnumMember(Value = "updateAvailable")]
    UpdateAvailable,

    [JsonPropertyName("downloading")]
    [EnumMember(Value = "downloading")]
    Downloading,

    [JsonPropertyName("downloaded")]
    [EnumMember(Value = "downloaded")]
    Downloaded,

    [JsonPropertyName("installing")]
    [EnumMember(Value = "installing")]
    Installing,

    /// <summary>
    /// Numbers follow declaration order: Failed is 6, Idle 7 and Rebooting 8.
    /// </summary>
    [JsonPropertyName("failed")]
    [EnumMember(Value = "failed")]
    Failed,

    [JsonPropertyName("idle")]
    [EnumMember(Value = "idle")]
    Idle,

    [JsonPropertyName("rebooting")]
    [EnumMember(Value = "rebooting")]
    Rebooting
}
