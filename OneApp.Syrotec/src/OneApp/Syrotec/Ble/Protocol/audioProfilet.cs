using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the audioProfile_t enum
    /// </summary>
    [ProtoContract(Name = @"audioProfile_t")]
    public enum audioProfilet
    {

        /// <summary>
        /// Defines the music_playback_profile enum member
        /// </summary>
        [ProtoEnum(Name = @"music_playback_profile")]
        MusicPlaybackProfile = 0,


        /// <summary>
        /// Defines the call_communication_profile enum member
        /// </summary>
        [ProtoEnum(Name = @"call_communication_profile")]
        CallCommunicationProfile = 1,


        /// <summary>
        /// Defines the gaming_profile enum member
        /// </summary>
        [ProtoEnum(Name = @"gaming_profile")]
        GamingProfile = 2,
    }
}
