/*
 * Holds a playlist's self link and its sub-items relation. BindBnrParentContext passes the
 * protocol API and parent path to each link that is present. GetSubItemRequestBuilder returns the
 * sub-items builder, or null if that link is absent.
 */
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Playlists;

public class PlaylistLinks
{
    [JsonInclude]
    [JsonPropertyName("self")]
    private BnrLink<Playlist>? _selfLink;

    [JsonInclude]
    [JsonPropertyName("/relation/subitems")]
    private BnrLink<ContentPlaylistItemList>? _subItemLink;

    public void BindBnrParentContext(BnrProtocolApi protocolApi, string parentPath)
    {
        _selfLink?.BindParentContext(protocolApi, parentPath);
        _subItemLink?.BindParentContext(protocolApi, parentPath);
    }

    public Builder<ContentPlaylistItemList>? GetSubItemRequestBuilder() => _subItemLink?.GetRequestBuilder();
}
