/*
 * Lists the container formats an input signal can report, numbered explicitly from 1 to 16. Each
 * member is tied to one wire string through a JsonPropertyName and an EnumMember attribute.
 * Unknown is 0, so an unset value reads as Unknown.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    public enum InputContainer
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("asf")]
        [EnumMember(Value = "asf")]
        Asf = 1,

        [JsonPropertyName("avi")]
        [EnumMember(Value = "avi")]
        Avi = 2,

        [JsonPropertyName("evo")]
        [EnumMember(Value = "evo")]
        Evo=3,

        /// <summary>
        /// Flac here is 4 and is a different type from InputAudioCodec.Flac, which is 15, even
        /// though both use the string flac.
        /// </summary>
        [JsonPropertyName("flac")]
        [EnumMember(Value = "flac")]
        Flac=4,

        /// <summary>
        /// The member is named Flw but its wire string is flv, so code that parses or compares text
        /// must use the attribute value, not the member name.
        /// </summary>
        [JsonPropertyName("flv")]
        [EnumMember(Value = "flv")]
        Flw=5,

        [JsonPropertyName("matroska")]
        [EnumMember(Value = "matroska")]
        Matroska=6,

        [JsonPropertyName("mov")]
        [EnumMember(Value = "mov")]
        Mov=7,

        [JsonPropertyName("m2ts")]
        [EnumMember(Value = "m2ts")]
        M2ts=8,

        [JsonPropertyName("ts")]
        [EnumMember(Value = "ts")]
        Ts=9,

        [JsonPropertyName("mp4")]
        [EnumMember(Value = "mp4")]
        Mp4=10,

        [JsonPropertyName("ogg")]
        [EnumMember(Value = "ogg")]
        Ogg=11,

        [JsonPropertyName("raw")]
        [EnumMember(Value = "raw")]
        Raw=12,

        [JsonPropertyName("vob")]
        [EnumMember(Value = "vob")]
        Vob=13,

        [JsonPropertyName("wave")]
        [EnumMember(Value = "wave")]
        Wave=14,

        [JsonPropertyName("webm")]
        [EnumMember(Value = "webm")]
        Webm=15,

        [JsonPropertyName("dolbyMat")]
        [EnumMember(Value = "dolbyMat")]
        DolbyMat=16


    }


}
