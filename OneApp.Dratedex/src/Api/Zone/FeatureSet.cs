/*
 * Turns the "features" array of a zone response into an immutable set when the object is bound.
 * Entries that deserialized as null are treated as unrecognized: they are logged and dropped.
 * Repeated features appear once in the set.
 */
using System.Collections.Immutable;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;
using OneApp.Logging;

namespace OneApp.Dratedex.Api.Zone
{
    public class FeatureSet : IBnrObject
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("FeatureSet");

        [JsonPropertyName("features")]
        [JsonInclude]
        private Feature?[]? _featuresArray;

        [JsonIgnore]
        public ImmutableHashSet<Feature>? Features { get; private set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            var featureSet = new HashSet<Feature>();
            // A missing array leaves Features null, while an empty array gives an empty set.
            if (_featuresArray != null)
            {
                foreach (var featureItem in _featuresArray)
                {
                    if (featureItem != null)
                    {
                        featureSet.Add(featureItem.Value);
                    }
                    else
                    {
                        // The message lists the whole array, not just the unrecognized entry, and
                        // is written once for each null entry.
                        _logger.Warn("Unrecognized feature received from /Zone: " + string.Join(", ", _featuresArray));
                    }
                }
                Features = featureSet.ToImmutableHashSet();
            }
        }
    }
}
