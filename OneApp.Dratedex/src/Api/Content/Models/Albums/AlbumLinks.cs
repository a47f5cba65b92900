/*
 * Holds an album's self link and its track relation, read from JSON. BindParentContext passes the
 * protocol API and parent path to both. GetTrackListRequest turns the track link into a GET
 * request with response unwrapping, or returns null when the JSON had no track link.
 */
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Albums;

public class AlbumLinks
{
    [JsonInclude]
    [JsonPropertyName("self")]
    private BnrLink<Album>? _selfLink;

    [JsonInclude]
    [JsonPropertyName("/relation/track")]
    private BnrLink<ContentTrackList>? _tracksLink;

    public void BindParentContext(BnrProtocolApi protocolApi, string parentPath)
    {
        _selfLink?.BindParentContext(protocolApi, parentPath);
        _tracksLink?.BindParentContext(protocolApi, parentPath);
    }

    public BnrRequest<ContentTrackList>? GetTrackListRequest()
    {
        return _tracksLink?.GetRequestBuilder()?
                .UseGet()?
                .UnwrapResponse(true, 1)?
                .Build();
    }
}
