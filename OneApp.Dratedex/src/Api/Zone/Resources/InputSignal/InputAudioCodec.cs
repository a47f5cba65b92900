/*
 * Names the audio codecs an input signal can report and ties each one to its wire string. Every
 * real member carries the same text twice, in a System.Text.Json JsonPropertyName and a
 * DataContract EnumMember attribute, so each serializer sees the same spelling. Which attribute
 * takes effect depends on the serializer and enum converter that handle the type. The numbers are
 * set explicitly from 1 to 26, so moving a line changes no value.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    /// <summary>
    /// Unknown is 0, which is also default(InputAudioCodec), so a field that was never set reads as
    /// Unknown rather than as a real codec.
    /// </summary>
    public enum InputAudioCodec
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("aac")]
        [EnumMember(Value = "aac")]
        Aac = 1,

        [JsonPropertyName("alac")]
        [EnumMember(Value = "alac")]
        Alac = 2,

        [JsonPropertyName("dolbyDigital")]
        [EnumMember(Value = "dolbyDigital")]
        DolbyDigital = 3,

        [JsonPropertyName("dolbyDigitalPlus")]
        [EnumMember(Value = "dolbyDigitalPlus")]
        DolbyDigitalPlus = 4,

        [JsonPropertyName("dolbyTrueHd")]
        [EnumMember(Value = "dolbyTrueHd")]
        DolbyTrueHd = 5,

        [JsonPropertyName("dts")]
        [EnumMember(Value = "dts")]
        Dts = 6,

        [JsonPropertyName("dtsEs")]
        [EnumMember(Value = "dtsEs")]
        DtsEs = 7,

        [JsonPropertyName("dtsEsDiscrete")]
        [EnumMember(Value = "dtsEsDiscrete")]
        DtsEsDiscrete = 8,

        [JsonPropertyName("dtsEs8ChDiscrete")]
        [EnumMember(Value = "dtsEs8ChDiscrete")]
        DtsEs8ChDiscrete = 9,

        [JsonPropertyName("dts9624")]
        [EnumMember(Value = "dts9624")]
        Dts9624 = 10,

        [JsonPropertyName("dts9624EsMatrix")]
        [EnumMember(Value = "dts9624EsMatrix")]
        Dts9624EsMatrix = 11,

        [JsonPropertyName("dtsHd")]
        [EnumMember(Value = "dtsHd")]
        DtsHd = 12,

        [JsonPropertyName("dtsHdMa")]
        [EnumMember(Value = "dtsHdMa")]
        DtsHdMa = 13,

        [JsonPropertyName("dtsX")]
        [EnumMember(Value = "dtsX")]
        DtsX = 14,

        [JsonPropertyName("flac")]
        [EnumMember(Value = "flac")]
        Flac = 15,

        [JsonPropertyName("heAac")]
        [EnumMember(Value = "heAac")]
        HeAac = 16,

        [JsonPropertyName("mp1")]
        [EnumMember(Value = "mp1")]
        Mp1 = 17,

        [JsonPropertyName("mp2")]
        [EnumMember(Value = "mp2")]
        Mp2 = 18,

        [JsonPropertyName("mp3")]
        [EnumMember(Value = "mp3")]
        Mp3 = 19,

        /// <summary>
        /// Lpcm is 20 and Pcm is 22; they are separate values with separate wire strings, so a
        /// check for one never matches the other.
        /// </summary>
        [JsonPropertyName("lpcm")]
        [EnumMember(Value = "lpcm")]
        Lpcm = 20,

        [JsonPropertyName("opus")]
        [EnumMember(Value = "opus")]
        Opus = 21,

        [JsonPropertyName("pcm")]
        [EnumMember(Value = "pcm")]
        Pcm = 22,

        [JsonPropertyName("vorbis")]
        [EnumMember(Value = "vorbis")]
        Vorbis = 23,

        [JsonPropertyName("wma")]
        [EnumMember(Value = "wma")]
        Wma = 24,

        [JsonPropertyName("wmaPro")]
        [EnumMember(Value = "wmaPro")]
        WmaPro = 25,

        /// <summary>
        /// WmaLossless holds the highest value, 26; a new codec needs an unused number and a wire
        /// string spelled exactly as the API sends it, case included.
        /// </summary>
        [JsonPropertyName("wmaLossless")]
        [EnumMember(Value = "wmaLossless")]
        WmaLossless = 26
    }
}
