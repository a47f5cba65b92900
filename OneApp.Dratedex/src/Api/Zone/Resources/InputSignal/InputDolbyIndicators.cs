/*
 * Holds the required and additional Dolby indicators of a zone's input signal, filled from JSON.
 */
using System.Text.Json.Serialization;
using OneApp.Converters;

namespace OneApp.Dratedex.Api.Zone.Resources.InputSignal
{
    /// <summary>
    /// Both indicators are read as enum names, not numbers.
    /// </summary>
    public class InputDolbyIndicators
    {
        /// <summary>
        /// JsonPropertyName fixes the key to requiredIndicator, whatever naming policy the
        /// serializer uses.
        /// </summary>
        [JsonPropertyName("requiredIndicator")]
        [JsonConverter(typeof(EnumAsStringWithDefaultConverter<DolbyIndicator>))]
        public DolbyIndicator RequiredIndicator { get; set; }

        /// <summary>
        /// Uses the same converter as RequiredIndicator, so both properties share one enum mapping.
        /// </summary>
        [JsonPropertyName("additionalIndicator")]
        [JsonConverter(typeof(EnumAsStringWithDefaultConverter<DolbyIndicator>))]
        public DolbyIndicator AdditionalIndicator { get; set; }
    }
}
