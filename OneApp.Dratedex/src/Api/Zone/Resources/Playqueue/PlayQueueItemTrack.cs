/*
 * Play queue item wrapping a single track. It can be deserialized through the parameterless
 * constructor from a track property, or built from a track with a behaviour and play-now offset,
 * or from an id, links and track.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Services;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemTrack : PlayQueueItem
    {
        [JsonConstructor]
        public PlayQueueItemTrack()
        {
        }

        public PlayQueueItemTrack(Track track, Behaviour? behaviour, int? playNowOffset) : base(behaviour, playNowOffset)
        {
            Track = track;
        }
        
        public PlayQueueItemTrack(string id, Behaviour? behaviour, PlayQueueItemLinks links, Track track) : base(id, behaviour, links)
        {
            Track = track;
        }

        [JsonPropertyName("track")]
        public Track Track { get; set; }

        public override ContentProvider? GetContentProvider()
        {
            // Gives null when the track is unset, for example when the JSON had no track.
            return Track?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return Track;
        }
    }
}
