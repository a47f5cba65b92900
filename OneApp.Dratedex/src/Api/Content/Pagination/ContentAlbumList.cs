/*
 * Page of albums read from the "album" JSON array; binding passes the protocol API and path to
 * each album so that its links can build track-list requests.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Pagination
{
    public class ContentAlbumList : ContentList<ContentAlbumList>
    {
        [JsonPropertyName("album")]
        public List<Album> Albums { get; set; }

        /// <summary>
        /// Binds only the albums, not the paging links from the base type; a null album list is
        /// skipped.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if (Albums != null)
            {
                foreach (var album in Albums)
                {
                    album.BindBnrContext(protocolApi, path);
                }
            }
        }
    }
}
