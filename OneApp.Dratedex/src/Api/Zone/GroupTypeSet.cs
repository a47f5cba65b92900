/*
 * Builds an immutable set of group types from the "groups" array of a zone response when the
 * object is bound. Entries that deserialized as null are logged as unrecognized and skipped.
 * Repeated values appear once in the set.
 */
using System.Collections.Immutable;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;
using OneApp.Logging;

namespace OneApp.Dratedex.Api.Zone
{
    public class GroupTypeSet : IBnrObject
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("GroupTypeSet");

        [JsonPropertyName("groups")]
        [JsonInclude]
        private GroupType?[]? _groupTypesArray;

        /// <summary>
        /// Null until BindBnrContext runs, and still null afterwards if the response had no
        /// "groups" array; an empty array gives an empty set.
        /// </summary>
        public ImmutableHashSet<GroupType>? GroupTypes { get; private set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            var featureSet = new HashSet<GroupType>();
            if (_groupTypesArray != null)
            {
                foreach (var featureItem in _groupTypesArray)
                {
                    if (featureItem != null)
                    {
                        featureSet.Add(featureItem.Value);
                    }
                    else
                    {
                        // Logs the full array, not only the bad entry, and does so once per null
                        // entry.
                        _logger.Warn("Unrecognized group received from /Zone: " + string.Join(", ", _groupTypesArray));
                    }
                }
                GroupTypes = featureSet.ToImmutableHashSet();
            }
        }
    }
}
