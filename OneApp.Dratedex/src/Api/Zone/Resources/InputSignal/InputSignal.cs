/*
 * JSON model of an incoming audio signal. Container and codec are read from enum names by
 * JsonStringEnumConverter, sampling rate and bit depth as integers, and the output and Dolby
 * indicator parts as nested objects.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    public class InputSignal : BnrLinklessObject
    {
        [JsonPropertyName("container")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public InputContainer Container { get; set; }

        [JsonPropertyName("audioCodec")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public InputAudioCodec AudioCodec { get; set; }

        /// <summary>
        /// An integer property left out of the payload stays 0 after deserialization, so 0 can mean
        /// either missing or zero.
        /// </summary>
        [JsonPropertyName("nominalSamplingRate")]
        public int NominalSamplingRate { get; set; }

        [JsonPropertyName("audioBitDepth")]
        public int AudioBitDepth { get; set; }

        [JsonPropertyName("channelAllocation")]
        public string ChannelAllocation { get; set; }

        [JsonPropertyName("objectRenderer")]
        public string ObjectRenderer { get; set; }

        [JsonPropertyName("output")]
        public InputOutput Output { get; set; }
        
        [JsonPropertyName("dolbyIndicators")]
        public InputDolbyIndicators DolbyIndicators { get; set; }
    }
}
