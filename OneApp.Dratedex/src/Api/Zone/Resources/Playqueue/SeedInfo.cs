/*
 * Holds a mood-wheel item's seed tracks, serialized as a list under the playQueueItem key.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class SeedInfo
    {
        [JsonPropertyName("playQueueItem")]
        public List<PlayQueueItemTrack> SeedTracks { get; }
        
        public SeedInfo(List<PlayQueueItemTrack> seedTracks)
        {
            SeedTracks = seedTracks;
        }
    }
}
