/*
 * Page of net radio favorite lists read from the "favoriteList" JSON array; binding forwards the
 * protocol API and path to each list's links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Content.Pagination
{
    public class ContentFavoriteList : ContentList<ContentFavoriteList>
    {
        [JsonPropertyName("favoriteList")]
        public List<FavoriteList> FavoriteLists { get; set; }

        /// <summary>
        /// A missing list is skipped; each favorite list binds its own private links, and the base
        /// paging links are not bound here.
        /// </summary>
        public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if (FavoriteLists != null)
            {
                foreach (var f in FavoriteLists)
                {
                    f.BindBnrContext(protocolApi, path);
                }
            }
        }
    }
}
