/*
 * Holds an artist's self link and album-list relation as public properties. BindParentContext
 * forwards the protocol API and parent path to whichever links are present. It is internal, so
 * only this assembly can bind them.
 */
using OneApp.Dratedex.Api.Content.Pagination;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Artists;

public class ArtistLinks
{
    [JsonConstructor]
    public ArtistLinks()
    {
    }

    [JsonPropertyName("self")]
    public BnrLink<Artist>? SelfLink { get; set; }

    [JsonPropertyName("/relation/album")]
    public BnrLink<ContentAlbumList>? AlbumListBnrLink { get; set; }

    internal void BindParentContext(BnrProtocolApi protocolApi, string parentPath)
    {
        SelfLink?.BindParentContext(protocolApi, parentPath);
        AlbumListBnrLink?.BindParentContext(protocolApi, parentPath);
    }
}
