/*
 * Page of tracks read from the "track" JSON array, returned by an album's track-list request;
 * binding forwards the protocol API and path to each track.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Pagination
{
    public class ContentTrackList : ContentList<ContentTrackList>
    {
        [JsonPropertyName("track")]
        public List<Track>? Tracks { get; set; }
        
        /// <summary>
        /// Tracks are nullable here; a null list skips binding entirely.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if(Tracks != null)
            {
                foreach (var track in Tracks)
                {
                    track.BindBnrContext(protocolApi, path);
                }
            }
        }
    }
}
