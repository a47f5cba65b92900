using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    /// <summary>
    /// Both indicators are read as enum names, not numbers.
    /// </summary>
    public class InputDolbyIndicators
    {
        [JsonPropertyName("requiredIndicator")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public DolbyIndicator RequiredIndicator { get; set; }

        [JsonPropertyName("additionalIndicator")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public DolbyIndicator AdditionalIndicator { get; set; }
    }
}
