/*
 * Tracks a sound wall's setup status with explicit values 0 to 6. Two members mean unknown:
 * Unknown (0) is the default and has no wire string, while UnknownStatus (1) is the value the
 * string "unknown" maps to. FirmwareUpdateInProgress is sent as fwUpdateInProgress.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall
{
    public enum SoundWallStatus
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("unknown")]
        [EnumMember(Value = "unknown")]
        UnknownStatus = 1,

        [JsonPropertyName("init")]
        [EnumMember(Value = "init")]
        Init = 2,

        [JsonPropertyName("error")]
        [EnumMember(Value = "error")]
        Error = 3,

        [JsonPropertyName("complete")]
        [EnumMember(Value = "complete")]
        Complete = 4,

        [JsonPropertyName("setupInProgress")]
        [EnumMember(Value = "setupInProgress")]
        SetupInProgress = 5,

        [JsonPropertyName("fwUpdateInProgress")]
        [EnumMember(Value = "fwUpdateInProgress")]
        FirmwareUpdateInProgress = 6
    }
}
