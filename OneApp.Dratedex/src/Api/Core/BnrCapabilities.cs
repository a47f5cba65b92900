using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Core {
    /// <summary>
    /// The "_capabilities" of a resource: which fields may be changed, the ranges of numeric fields
    /// and the enumerated values of the others, each keyed by the field's (dotted) name.
    /// </summary>
    public class BnrCapabilities {
        [JsonPropertyName("editable")]
        public List<string> Editable { get; set; }

        [JsonPropertyName("range")]
        public Dictionary<string, List<Range>> Ranges { get; set; }

        [JsonPropertyName("value")]
        public Dictionary<string, List<string>> Values { get; set; }

        public List<Range> GetAvailableRange(string key) {
            return Ranges != null && Ranges.TryGetValue(key, out var range) ? range : null;
        }

        public List<string> GetAvailableEnumeratedValues(string key) {
            return Values != null && Values.TryGetValue(key, out var values) ? values : null;
        }
    }
}
