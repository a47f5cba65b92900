/*
 * JSON model for an input signal's output: channel allocation as text, channel processing parsed
 * from its enum name.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    public class InputOutput
    {
        [JsonPropertyName("channelAllocation")]
        public string ChannelAllocation { get; set; }

        [JsonPropertyName("channelProcessing")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public InputChannelProcessing ChannelProcessing { get; set; }
    }
}
