/*
 * Page of favorite-list stations with its own "_links" object of the modify-link type.
 * BindBnrContext binds those links and then every station with the same protocol API and path.
 * BuildCreateStationRequest then uses the links' request builder to POST a new station wrapped
 * under "favoriteListStation" and return the created station.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Content.Models.Stations;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Pagination
{
    public class ContentFavoriteListStation : ContentList<ContentFavoriteListStation>
    {
        [JsonPropertyName("favoriteListStation")]
        public List<FavoriteListStation> FavoriteListStations { get; set; }

        [JsonPropertyName("_links")]
        public BnrModifyLink<FavoriteListStation> Links { get; set; }

        /// <summary>
        /// Binds the modify links first, then each station; a null station list is treated as empty
        /// rather than failing.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindParentContext(protocolApi, path);
            foreach (var station in FavoriteListStations ?? new List<FavoriteListStation>())
            {
                station.BindBnrContext(protocolApi, path);
            }
        }

        /// <summary>
        /// Posts the station wrapped in a "favoriteListStation" JSON member; returns null when the
        /// page has no links or the links give no builder.
        /// </summary>
        public BnrRequest<FavoriteListStation>? BuildCreateStationRequest(FavoriteListStation station)
        {
            return Links?.GetRequestBuilder()?
                .UsePostWrapped<FavoriteListStation>(station, "favoriteListStation")
                .UnwrapResponse(false, 1)
                .Build();
        }
    }
}
