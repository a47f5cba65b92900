/*
 * Translates audio prompt events and prompt methods between their enums and the single-byte codes
 * that go to and come from the device. Encoding and decoding are separate switch expressions with
 * no shared state, so a code added in one direction without the other breaks round trips.
 * PlayAudioPromptsProperty builds its two-byte write from ConvertEventIndicatorToByte and
 * ConvertMethodToByte, and decodes each byte of a read with ConvertByteToAudioIndicatorType. The
 * encoders have no failing case: any value without an arm falls to the default and is sent as 0,
 * so a new enum member left out of a switch reaches the device as code 0 without error.
 */
using OneApp.Core.Models.Product.VoicePrompt;

namespace OneApp.Play.Api.EventsPrompt
{
    /// <summary>
    /// All four methods are pure and static, so they can be called from any thread in any order. As
    /// a round-trip example, Fail encodes as 25 and 25 decodes back to Fail, while byte 26 decodes
    /// to None, which encodes to 0 and then reads back as ConnectedToPhone. For methods, Tone
    /// encodes as 2 and decodes back to Tone, but an unknown byte such as 5 decodes to None, which
    /// encodes to 0 and then reads back as Disabled. So decoding and then re-encoding an unknown
    /// value does not preserve it.
    /// </summary>
    public static class PlayAudioPromptsHelper
    {
        /// <summary>
        /// None and ConnectedToPhone both encode as 0, so None written reads back as
        /// ConnectedToPhone.
        /// </summary>
        public static byte ConvertEventIndicatorToByte(AudioIndicatorEventsEnum ev) => ev switch
        {
            AudioIndicatorEventsEnum.None => 0,
            AudioIndicatorEventsEnum.ConnectedToPhone => 0,
            AudioIndicatorEventsEnum.Volume1 => 1,
            AudioIndicatorEventsEnum.Volume2 => 2,
            AudioIndicatorEventsEnum.Volume3 => 3,
            AudioIndicatorEventsEnum.Volume4 => 4,
            AudioIndicatorEventsEnum.Volume5 => 5,
            AudioIndicatorEventsEnum.Volume6 => 6,
            AudioIndicatorEventsEnum.EnergySaving => 7,
            AudioIndicatorEventsEnum.ConnectionSavingStopped => 8,
            AudioIndicatorEventsEnum.GestureActive => 9,
            AudioIndicatorEventsEnum.OutOfRange => 10,
            AudioIndicatorEventsEnum.OutOfRangePaused => 11,
            AudioIndicatorEventsEnum.OutOfRangeResumed => 12,
            AudioIndicatorEventsEnum.BatteryLow => 13,
            AudioIndicatorEventsEnum.BatteryCharging => 14,
            AudioIndicatorEventsEnum.SourceList => 15,
            AudioIndicatorEventsEnum.SourceAux => 16,
            AudioIndicatorEventsEnum.SourceBlueTooth => 17,
            AudioIndicatorEventsEnum.SourceTourA => 18,
            AudioIndicatorEventsEnum.SourceRole => 19,
            AudioIndicatorEventsEnum.NextMusic => 20,
            AudioIndicatorEventsEnum.PreviousMusic => 21,
            AudioIndicatorEventsEnum.PauseMusic => 22,
            AudioIndicatorEventsEnum.ResumeMusic => 23,
            AudioIndicatorEventsEnum.Successful => 24,
            AudioIndicatorEventsEnum.Fail => 25,
            _ => 0
        };

        /// <summary>
        /// None (also named Disabled) encodes as 0.
        /// </summary>
        public static byte ConvertMethodToByte(AudioIndicatorMethodsEnum method) => method switch
        {
            AudioIndicatorMethodsEnum.None => 0,
            AudioIndicatorMethodsEnum.Voice => 1,
            AudioIndicatorMethodsEnum.Tone => 2,
            _ => 0
        };

        /// <summary>
        /// Event codes 0 to 25 follow enum order; any other byte returns None, which never comes
        /// from a valid code.
        /// </summary>
        public static AudioIndicatorEventsEnum ConvertByteToAudioIndicator(byte b) => b switch
        {
            0 => AudioIndicatorEventsEnum.ConnectedToPhone,
            1 => AudioIndicatorEventsEnum.Volume1,
            2 => AudioIndicatorEventsEnum.Volume2,
            3 => AudioIndicatorEventsEnum.Volume3,
            4 => AudioIndicatorEventsEnum.Volume4,
            5 => AudioIndicatorEventsEnum.Volume5,
            6 => AudioIndicatorEventsEnum.Volume6,
            7 => AudioIndicatorEventsEnum.EnergySaving,
            8 => AudioIndicatorEventsEnum.ConnectionSavingStopped,
            9 => AudioIndicatorEventsEnum.GestureActive,
            10 => AudioIndicatorEventsEnum.OutOfRange,
            11 => AudioIndicatorEventsEnum.OutOfRangePaused,
            12 => AudioIndicatorEventsEnum.OutOfRangeResumed,
            13 => AudioIndicatorEventsEnum.BatteryLow,
            14 => AudioIndicatorEventsEnum.BatteryCharging,
            15 => AudioIndicatorEventsEnum.SourceList,
            16 => AudioIndicatorEventsEnum.SourceAux,
            17 => AudioIndicatorEventsEnum.SourceBlueTooth,
            18 => AudioIndicatorEventsEnum.SourceTourA,
            19 => AudioIndicatorEventsEnum.SourceRole,
            20 => AudioIndicatorEventsEnum.NextMusic,
            21 => AudioIndicatorEventsEnum.PreviousMusic,
            22 => AudioIndicatorEventsEnum.PauseMusic,
            23 => AudioIndicatorEventsEnum.ResumeMusic,
            24 => AudioIndicatorEventsEnum.Successful,
            25 => AudioIndicatorEventsEnum.Fail,
            _ => AudioIndicatorEventsEnum.None
        };

        /// <summary>
        /// Bytes above 2 decode to None, distinguishing unknown values from Disabled.
        /// </summary>
        public static AudioIndicatorMethodsEnum ConvertByteToAudioIndicatorType(byte b) => b switch
        {
            0 => AudioIndicatorMethodsEnum.Disabled,
            1 => AudioIndicatorMethodsEnum.Voice,
            2 => AudioIndicatorMethodsEnum.Tone,
            _ => AudioIndicatorMethodsEnum.None
        };
    }
}
