using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// Defines the audioIndicatorMethod_t enum
    /// </summary>
    [ProtoContract(Name = @"audioIndicatorMethod_t")]
    public enum audioIndicatorMethodt
    {


        /// <summary>
        /// Defines the audio_indicator_method_na enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_indicator_method_na")]
        AudioIndicatorMethodNa = 0,


        /// <summary>
        /// Defines the audio_indicator_method_voice enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_indicator_method_voice")]
        AudioIndicatorMethodVoice = 1,


        /// <summary>
        /// Defines the audio_indicator_method_tone enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_indicator_method_tone")]
        AudioIndicatorMethodTone = 2,


        /// <summary>
        /// Defines the audio_indicator_method_no_indication enum member
        /// </summary>
        [ProtoEnum(Name = @"audio_indicator_method_no_indication")]
        AudioIndicatorMethodNoIndication = 3,
    }
}
