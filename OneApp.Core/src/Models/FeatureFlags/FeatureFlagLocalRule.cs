/*
 * One local rule of a feature flag, bound to capitalised JSON names, unlike the camel-case names
 * in FeatureFlag.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.FeatureFlags
{
    public class FeatureFlagLocalRule
    {
        /// <summary>
        /// JsonStringEnumConverter reads and writes Comparison and Type as enum names rather than
        /// numbers.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        [JsonPropertyName("Comparison")]
        public FeatureFlagLocalRuleComparison Comparison { get; set; }

        [JsonConverter(typeof(JsonStringEnumConverter))]
        [JsonPropertyName("Type")]
        public FeatureFlagLocalRuleType Type { get; set; }

        [JsonPropertyName("Value")]
        public string Value { get; set; }
     }
}
