/*
 * Favorite-list model for net radio, read from JSON with a name, item count, primary flag, net
 * radio data and private links. BindBnrContext passes the protocol API and path to the links, and
 * GetFavoriteListStationRequest asks those links for a station request sized by NumberOfItems.
 * PlayNowOffset is kept only in memory and never read from or written to JSON.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.FavoriteLists;
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Models
{
    public class FavoriteList : PlayableContent
    {
        /// <summary>
        /// Private, so [JsonInclude] is needed for the serializer to fill it from "_links".
        /// </summary>
        [JsonPropertyName("_links")]
        [JsonInclude]
        private FavoriteListLinks? _links;

        [JsonPropertyName("netRadio")]
        public FavoriteLists.NetRadio? NetRadio { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("numberOfItems")]
        public int NumberOfItems { get; set; }

        [JsonPropertyName("primary")]
        public bool Primary { get; set; }

        /// <summary>
        /// [JsonIgnore] keeps this value out of serialization, so it is lost on any JSON round trip
        /// and must be set again in code.
        /// </summary>
        [JsonIgnore]
        public int? PlayNowOffset { get; set; }

        public override ContentProvider? GetContentProvider()
        {
            // Favorite lists always report the NetRadio provider, unlike the other content models
            // here, which return Unknown.
            return ContentProvider.NetRadio;
        }

        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            _links?.BindParentContext(protocolApi, path);
        }

        /// <summary>
        /// Passes NumberOfItems to the links, so an item count of 25 yields a request built with
        /// 25; returns null when the list has no links.
        /// </summary>
        public BnrRequest<ContentFavoriteListStation>? GetFavoriteListStationRequest()
        {
            return _links?.GetFavoriteListStationRequest(NumberOfItems);
        }
    }
}
