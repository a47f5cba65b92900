using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the audioPlaybackControl_t enum
    /// </summary>
    [ProtoContract(Name = @"audioPlaybackControl_t")]
    public enum audioPlaybackControlt
    {

        /// <summary>
        /// Defines the audio_playback_control_na enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_control_na")]
        AudioPlaybackControlNa = 0,


        /// <summary>
        /// Defines the pause enum member
        /// </summary>
        [ProtoEnum(Name = @"pause")]
        Pause = 1,


        /// <summary>
        /// Defines the play enum member
        /// </summary>
        [ProtoEnum(Name = @"play")]
        Play = 2,
        /// <summary>
        /// These members carry no ProtoEnum name, so any schema protobuf-net generates uses the C#
        /// names as written. On the wire only the numbers 3 and 4 travel, so they must not be
        /// renumbered.
        /// </summary>
        prevTrack = 3,
        nextTrack = 4
    }
}
