/*
 * Page of playlist items read from the "playListItem" JSON array; binding forwards the protocol
 * API and path to each item.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models.Playlists;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Pagination
{
    public class ContentPlaylistItemList : ContentList<ContentPlaylistItemList>
    {
        [JsonPropertyName("playListItem")]
        public List<PlaylistItem> PlayListItems { get; set; }

        /// <summary>
        /// A missing item list becomes an empty one, so binding a page without items does nothing.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            foreach (var playlistItem in PlayListItems ?? new List<PlaylistItem>())
            {
                playlistItem.BindBnrContext(protocolApi, path);
            }
        }
    }
}
