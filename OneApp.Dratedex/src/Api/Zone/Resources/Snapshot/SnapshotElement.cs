/*
 * Names the parts of zone state a snapshot can cover, each tied to one wire string. Only Unknown
 * has an explicit number and the rest count up from it, so Source is 1 and GoogleVoicePreset is
 * 10.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Snapshot
{
    /// <summary>
    /// Because the numbers are implicit, inserting a member between two others shifts every later
    /// value up by one, and anything that stores or sends the numbers would then read a different
    /// element. Adding a member at the end keeps the existing values.
    /// </summary>
    public enum SnapshotElement
    {
        // Please do not use
        Unknown = 0,

        // Source
        [JsonPropertyName("source")]
        [EnumMember(Value = "source")]
        Source,
        
        // Source content
        [JsonPropertyName("sourceContent")]
        [EnumMember(Value = "sourceContent")]
        SourceContent,
        
        // Sound mode
        [JsonPropertyName("soundMode")]
        [EnumMember(Value = "soundMode")]
        SoundMode,
        
        // Speaker group
        [JsonPropertyName("speakerGroup")]
        [EnumMember(Value = "speakerGroup")]
        SpeakerGroup,
        
        // Speaker volume level
        [JsonPropertyName("speakerVolumeLevel")]
        [EnumMember(Value = "speakerVolumeLevel")]
        SpeakerVolumeLevel,

        // Picture mode
        [JsonPropertyName("pictureMode")]
        [EnumMember(Value = "pictureMode")]
        PictureMode,

        // Picture format
        [JsonPropertyName("pictureFormat")]
        [EnumMember(Value = "pictureFormat")]
        PictureFormat,

        // Stand position
        [JsonPropertyName("standPosition")]
        [EnumMember(Value = "standPosition")]
        StandPosition,

        // Room setting
        [JsonPropertyName("roomSetting")]
        [EnumMember(Value = "roomSetting")]
        RoomSetting,

        // Google voice preset
        [JsonPropertyName("googleVoicePreset")]
        [EnumMember(Value = "googleVoicePreset")]
        GoogleVoicePreset
    }
}
