/*
 * Holds the snapshot list's create link, read from its relation key and typed to return a
 * SnapshotItem. It stays null until JSON sets it.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Snapshot
{
    public class SnapshotListLinks
    {
        [JsonConstructor]
        public SnapshotListLinks()
        {
            CreateSpeakerGroup = null;
        }

        [JsonPropertyName("/relation/create")]
        public BnrLink<SnapshotItem> CreateSpeakerGroup { get; set; }
    }
}
