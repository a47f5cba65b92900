/*
 * JSON shape of one feature flag: its name, a boolean result, string metadata and an array of
 * local rules, each bound by an explicit property name.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.FeatureFlags
{
    public class FeatureFlag
    {
        [JsonPropertyName("localRules")]
        public FeatureFlagLocalRule[] LocalRules { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("result")]
        public bool Result { get; set; }

        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata { get; set; }
    }
}
