using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the audioPlaybackStatus_t enum
    /// </summary>
    [ProtoContract(Name = @"audioPlaybackStatus_t")]
    public enum audioPlaybackStatust
    {

        /// <summary>
        /// Defines the audio_playback_status_na enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_status_na")]
        AudioPlaybackStatusNa = 0,


        /// <summary>
        /// Defines the paused enum member
        /// </summary>
        [ProtoEnum(Name = @"paused")]
        Paused = 1,


        /// <summary>
        /// Defines the playing enum member
        /// </summary>
        [ProtoEnum(Name = @"playing")]
        Playing = 2,


        /// <summary>
        /// Defines the stopped enum member
        /// </summary>
        [ProtoEnum(Name = @"stopped")]
        Stopped = 3,
    }
}
