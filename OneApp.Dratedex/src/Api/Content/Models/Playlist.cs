/*
 * Playlist model with a name, item count and private links read from JSON. After BindBnrContext
 * has handed the protocol API and path to the links, the item-list methods get a sub-item request
 * builder from them, add optional count and offset query parameters, and build a request for a
 * ContentPlaylistItemList. Missing links make every request method return null.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using OneApp.Dratedex.Api.Content.Models.Playlists;
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class Playlist : PlayableContent
    {
        public Playlist()
        {
        }
        
        protected Playlist(string id, string name, int numberOfItems, PlaylistLinks links) : base(id)
        {
            Name = name;
            NumberOfItems = numberOfItems;
            _links = links;
        }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("numberOfItems")]
        public int NumberOfItems { get; set; }
        
        /// <summary>
        /// Private and non-nullable in type, but the null-conditional uses below still allow it to
        /// be absent after deserialization.
        /// </summary>
        [JsonPropertyName("_links")]
        [JsonInclude]
        private PlaylistLinks _links;

        public override ContentProvider? GetContentProvider()
        {
            return ContentProvider.Unknown;
        }

        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            // Calls BindBnrParentContext on the playlist links, where the other models call
            // BindParentContext.
            _links?.BindBnrParentContext(protocolApi, path);
        }

        /// <summary>
        /// Requests the item list with no paging parameters, so the server's default count and
        /// offset apply.
        /// </summary>
        public BnrRequest<ContentPlaylistItemList>? GetPlayListItemListRequest()
        {
            return GetplayListItemListRequest(null, null);
        }

        /// <summary>
        /// Either paging value may be null on its own; for example, a count of 50 and a null offset
        /// add only the count parameter.
        /// </summary>
        public BnrRequest<ContentPlaylistItemList>? GetplayListItemListRequest(int? count, int? offset)
        {
            // Starts from the links' sub-item builder; if _links is null the builder is null and
            // each later step is skipped, so the method returns null.
            var builder = _links?.GetSubItemRequestBuilder();
            if (count != null)
            {
            // Adds the requested page size as the "count" query parameter.
            builder?.AddQueryParameter("count", count, true);
            }
            if (offset != null)
            {
            // Adds the starting position as the "offset" query parameter, so a count of 20 and an
            // offset of 40 ask for the third page of twenty items.
            builder?.AddQueryParameter("offset", offset, true);
            }
            return builder?.UnwrapResponse(true, 1).Build();
        }
    }
}
