using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the audioPlaybackAction_t enum
    /// </summary>
    [ProtoContract(Name = @"audioPlaybackAction_t")]
    public enum audioPlaybackActiont
    {

        /// <summary>
        /// Defines the audio_playback_action_na enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_action_na")]
        AudioPlaybackActionNa = 0,


        /// <summary>
        /// Defines the audio_playback_action_play enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_action_play")]
        AudioPlaybackActionPlay = 1,


        /// <summary>
        /// Defines the audio_playback_action_pause enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_action_pause")]
        AudioPlaybackActionPause = 2,


        /// <summary>
        /// Defines the audio_playback_action_play_pause enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_action_play_pause")]
        AudioPlaybackActionPlayPause = 3,


        /// <summary>
        /// Defines the audio_playback_action_next enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_action_next")]
        AudioPlaybackActionNext = 4,


        /// <summary>
        /// Defines the audio_playback_action_previous enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_action_previous")]
        AudioPlaybackActionPrevious = 5,


        /// <summary>
        /// Defines the audio_playback_action_stop enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_playback_action_stop")]
        AudioPlaybackActionStop = 6,
    }
}
