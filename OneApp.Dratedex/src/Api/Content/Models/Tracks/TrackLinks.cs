/*
 * Holds a track's self link and album-list relation, both read from JSON into private fields.
 * BindParentContext passes the protocol API and parent path to each link that is present.
 */
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Tracks;

public class TrackLinks
{
    [JsonInclude]
    [JsonPropertyName("self")]
    private BnrLink<Artist>? _selfLink;

    [JsonInclude]
    [JsonPropertyName("/relation/album")]
    private BnrLink<ContentAlbumList>? _albumListBnrLink;

    public void BindParentContext(BnrProtocolApi protocolApi, string parentPath)
    {
        _selfLink?.BindParentContext(protocolApi, parentPath);
        _albumListBnrLink?.BindParentContext(protocolApi, parentPath);
    }
}
