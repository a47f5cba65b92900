/*
 * Lists named features, each mapped to the string given in its two attributes and grouped by
 * regions into navigation, transport, media, play queue, volume, sound, speaker, player and video.
 * Regions only fold code in the editor. Numbering runs straight through them from Unknown at zero,
 * so every member's numeric value depends on how many members are declared before it. Most strings
 * are upper snake case, but a few are run together or Pascal case, and none is derived from its
 * member name, so each must stay exactly as written.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;
using OneApp.Converters;
namespace OneApp.Dratedex.Api.Zone.Core;


[JsonConverter(typeof(EnumAsStringWithDefaultConverter<Feature>))]
public enum Feature
{
    /// <summary>
    /// Unknown is zero and has no string attribute, so it is the value of any unset field of this
    /// type.
    /// </summary>
    Unknown = 0,

    #region  Navigation

    [JsonPropertyName("PRODUCTS")]
    [EnumMember(Value = "PRODUCTS")]
    Products,

    [JsonPropertyName("SETTINGS")]
    [EnumMember(Value = "SETTINGS")]
    Settings,

    [JsonPropertyName("DIGITS")]
    [EnumMember(Value = "DIGITS")]
    Digits,

    [JsonPropertyName("CURSOR")]
    [EnumMember(Value = "CURSOR")]
    Cursor,

    [JsonPropertyName("BACK")]
    [EnumMember(Value = "BACK")]
    Back,

    [JsonPropertyName("PAGE_TAB")]
    [EnumMember(Value = "PAGE_TAB")]
    PageTab,

    #endregion

    #region  Transport

    /// <summary>
    /// Play is 7 because it follows Unknown and six navigation members. Adding a navigation member
    /// would move Play to 8 and shift every member after it.
    /// </summary>
    [JsonPropertyName("PLAY")]
    [EnumMember(Value = "PLAY")]
    Play,

    [JsonPropertyName("STOP")]
    [EnumMember(Value = "STOP")]
    Stop,

    [JsonPropertyName("PAUSE")]
    [EnumMember(Value = "PAUSE")]
    Pause,

    [JsonPropertyName("WIND")]
    [EnumMember(Value = "WIND")]
    Wind,
    
    [JsonPropertyName("SKIP")]
    [EnumMember(Value = "SKIP")]
    Skip,

    [JsonPropertyName("STEP")]
    [EnumMember(Value = "STEP")]
    Step,
    
    [JsonPropertyName("PREVIOUS_ELEMENT")]
    [EnumMember(Value = "PREVIOUS_ELEMENT")]
    PreviousElement,    

    [JsonPropertyName("SHUFFLE")]
    [EnumMember(Value = "SHUFFLE")]
    Shuffle,

    [JsonPropertyName("REPEAT")]
    [EnumMember(Value = "REPEAT")]
    Repeat,

    [JsonPropertyName("ROOT")]
    [EnumMember(Value = "ROOT")]
    Root,

    [JsonPropertyName("SETUP")]
    [EnumMember(Value = "SETUP")]
    Setup,

    #endregion

    #region Media

    [JsonPropertyName("CONTENTS")]
    [EnumMember(Value = "CONTENTS")]
    Contents,

    [JsonPropertyName("FAVORITES")]
    [EnumMember(Value = "FAVORITES")]
    Favorites,

    [JsonPropertyName("ELECTRONIC_PROGRAM")]
    [EnumMember(Value = "ELECTRONIC_PROGRAM")]
    ElectronicProgram,

    [JsonPropertyName("GUIDE")]
    [EnumMember(Value = "GUIDE")]
    Guide,

    [JsonPropertyName("VIDEO_ON_DEMAND")]
    [EnumMember(Value = "VIDEO_ON_DEMAND")]
    VideoOnDemand,

    [JsonPropertyName("TEXT")]
    [EnumMember(Value = "TEXT")]
    Text,

    [JsonPropertyName("HBBTV")]
    [EnumMember(Value = "HBB_TV")]
    HbbTv,

    [JsonPropertyName("INFORMATION")]
    [EnumMember(Value = "INFORMATION")]
    Information,

    [JsonPropertyName("EJECT")]
    [EnumMember(Value = "EJECT")]
    Eject,

    [JsonPropertyName("TOGGLE_POWER")]
    [EnumMember(Value = "TOGGLE_POWER")]
    TogglePower,

    [JsonPropertyName("LANGUAGES")]
    [EnumMember(Value = "LANGUAGES")]
    Languages,

    [JsonPropertyName("SUBTITLES")]
    [EnumMember(Value = "SUBTITLES")]
    Subtitles,

    [JsonPropertyName("ONEWAY_JOIN")]
    [EnumMember(Value = "ONEWAY_JOIN")]
    OnewayJoin,

    [JsonPropertyName("DISC_TRACK")]
    [EnumMember(Value = "DISC_TRACK")]
    DiscTrack,

    [JsonPropertyName("MOTS")]
    [EnumMember(Value = "MOTS")]
    Mots,

    [JsonPropertyName("RECORD")]
    [EnumMember(Value = "RECORD")]
    Record,

    [JsonPropertyName("GENERIC")]
    [EnumMember(Value = "GENERIC")]
    Generic,

    #endregion

    #region Play queue

    /// <summary>
    /// The play queue strings run PLAYQUEUE together as one word, so the member names capitalize
    /// only the later words, as in PlayqueueManagement for PLAYQUEUE_MANAGEMENT.
    /// </summary>
    [JsonPropertyName("PLAYQUEUE")]
    [EnumMember(Value = "PLAYQUEUE")]
    Playqueue,

    [JsonPropertyName("PLAYQUEUE_MANAGEMENT")]
    [EnumMember(Value = "PLAYQUEUE_MANAGEMENT")]
    PlayqueueManagement,

    [JsonPropertyName("PLAYQUEUE_PLAYPOINTER")]
    [EnumMember(Value = "PLAYQUEUE_PLAYPOINTER")]
    PlayqueuePlaypointer,

    #endregion

    #region Volume

    /// <summary>
    /// Stand sits in the Volume region. Regions affect neither its string nor its number, which is
    /// 38.
    /// </summary>
    [JsonPropertyName("STAND")]
    [EnumMember(Value = "STAND")]
    Stand,

    [JsonPropertyName("VOLUME")]
    [EnumMember(Value = "VOLUME")]
    Volume,

    [JsonPropertyName("VOLUME_DEFAULT_LEVEL")]
    [EnumMember(Value = "VOLUME_DEFAULT_LEVEL")]
    VolumeDefaultLevel,

    [JsonPropertyName("VOLUME_CONTINUOUS")]
    [EnumMember(Value = "VOLUME_CONTINUOUS")]
    VolumeContinuous,

    [JsonPropertyName("VOLUME_CONTINUOUS_TIMEOUT")]
    [EnumMember(Value = "VOLUME_CONTINUOUS_TIMEOUT")]
    VolumeContinuousTimeout,

    [JsonPropertyName("VOLUME_CONTINUOUS_HEADPHONE")]
    [EnumMember(Value = "VOLUME_CONTINUOUS_HEADPHONE")]
    VolumeContinuousHeadphone,

    [JsonPropertyName("VOLUME_CONTINUOUS_HEADPHONE_TIMEOUT")]
    [EnumMember(Value = "VOLUME_CONTINUOUS_HEADPHONE_TIMEOUT")]
    VolumeContinuousHeadphoneTimeout,

    [JsonPropertyName("VOLUME_LEVEL")]
    [EnumMember(Value = "VOLUME_LEVEL")]
    VolumeLevel,

    [JsonPropertyName("VOLUME_LEVEL_HEADPHONE")]
    [EnumMember(Value = "VOLUME_LEVEL_HEADPHONE")]
    VolumeLevelHeadphone,

    #endregion

    #region  Sound

    [JsonPropertyName("SOUND_ADJUSTMENT")]
    [EnumMember(Value = "SOUND_ADJUSTMENT")]
    SoundAdjustment,

    [JsonPropertyName("SOUND_MODE")]
    [EnumMember(Value = "SOUND_MODE")]
    SoundMode,

    [JsonPropertyName("SPEAKER_GROUP")]
    [EnumMember(Value = "SPEAKER_GROUP")]
    SpeakerGroup,

    #endregion

    #region Speaker
    /// <summary>
    /// SPEAKER_WIRELESS_SETUP uses underscores, while the next two strings, SPEAKERWIREDSETUP and
    /// SPEAKERENABLE, have none. Each string must be kept as written.
    /// </summary>
    [JsonPropertyName("SPEAKER_WIRELESS_SETUP")]
    [EnumMember(Value = "SPEAKER_WIRELESS_SETUP")]
    SpeakerWirelessSetup,

    [JsonPropertyName("SPEAKERWIREDSETUP")]
    [EnumMember(Value = "SPEAKERWIREDSETUP")]
    SpeakerWiredSetup,

    [JsonPropertyName("SPEAKERENABLE")]
    [EnumMember(Value = "SPEAKERENABLE")]
    SpeakerEnable,
    #endregion

    #region Player
    /// <summary>
    /// BufferSetupNetradio, value 53, is the only member of the Player region.
    /// </summary>
    [JsonPropertyName("BUFFER_SETUP_NETRADIO")]
    [EnumMember(Value = "BUFFER_SETUP_NETRADIO")]
    BufferSetupNetradio,
    #endregion

    #region Video 

    [JsonPropertyName("CINEMA")]
    [EnumMember(Value = "CINEMA")]
    Cinema,

    /// <summary>
    /// PICTUREMODE has no underscore while the next string, PICTURE_FORMAT, does. The string is set
    /// by the attribute, not by the member name.
    /// </summary>
    [JsonPropertyName("PICTUREMODE")]
    [EnumMember(Value = "PICTUREMODE")]
    PictureMode,

    [JsonPropertyName("PICTURE_FORMAT")]
    [EnumMember(Value = "PICTURE_FORMAT")]
    PictureFormat,

    [JsonPropertyName("CUSTOM")]
    [EnumMember(Value = "CUSTOM")]
    Custom,

    [JsonPropertyName("SNAPSHOT")]
    [EnumMember(Value = "SNAPSHOT")]
    Snapshot,

    [JsonPropertyName("OPTIONS")]
    [EnumMember(Value = "OPTIONS")]
    Options,

    #endregion

    /// <summary>
    /// The last two strings are Pascal case, matching the member names, unlike the upper-case
    /// strings above. Device is 60 and RoomCompensation is 61, the highest value.
    /// </summary>
    [JsonPropertyName("Device")]
    [EnumMember(Value = "Device")]
    Device,

    [JsonPropertyName("RoomCompensation")]
    [EnumMember(Value = "RoomCompensation")]
    RoomCompensation,
}
