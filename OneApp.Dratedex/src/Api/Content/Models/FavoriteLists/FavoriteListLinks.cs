/*
 * Holds a favorite list's self link and its relation to the list's stations. BindParentContext
 * passes the protocol API and parent path to both. GetFavoriteListStationRequest builds a paged
 * GET from the station link, or returns null if that link is absent.
 */
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.FavoriteLists;

public class FavoriteListLinks
{
    [JsonInclude]
    [JsonPropertyName("self")]
    private BnrLink<FavoriteList>? _selfLink;

    [JsonInclude]
    [JsonPropertyName("/relation/favoriteliststation")]
    private BnrLink<ContentFavoriteListStation>? _favoriteListStationBnrLink;

    public void BindParentContext(BnrProtocolApi protocolApi, string parentPath)
    {
        _selfLink?.BindParentContext(protocolApi, parentPath);
        _favoriteListStationBnrLink?.BindParentContext(protocolApi, parentPath);
    }

    public BnrRequest<ContentFavoriteListStation>? GetFavoriteListStationRequest(int count = 50)
    {
        // Counts below 1 become 1, so a count of 0 or -5 asks for one station. The offset is
        // always 0, so only the first page is requested.
        if (count < 1)
        {
            count = 1;
        }

        return _favoriteListStationBnrLink?.GetRequestBuilder()?
                   .UseGet()?
                   .AddQueryParameter("offset", 0)?
                   .AddQueryParameter("count", count)?
                   .UnwrapResponse(true, 1)?
                   .Build();
    }
}
