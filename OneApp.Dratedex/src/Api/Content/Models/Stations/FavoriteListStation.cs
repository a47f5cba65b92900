/*
 * Station entry in a favorite list, holding a number, a name, the station, and modify and delete
 * links read from _links. The provider comes from the station and is null without one.
 * BindBnrContext binds those links. BuildDeleteRequest turns the delete link into a DELETE request
 * typed as EmptyBody with no response unwrapping, or returns null when the links or the delete
 * link are missing.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Stations;

public class FavoriteListStation : PlayableContent
{
    public FavoriteListStation() : base(null)
    {
        Number = 0;
    }

    [JsonInclude]
    [JsonPropertyName("_links")]
    public BnrModifyDeleteLinks<EmptyBody>? SelfLink { get; private set; }

    [JsonPropertyName("number")]
    public int? Number { get; set; }

    [JsonPropertyName("name")]
    public string? Name { get; set; }

    [JsonPropertyName("station")]
    public Station? Station { get; set; }

    public int? PlayNowOffset { get; set; }

    public override ContentProvider? GetContentProvider() => Station?.GetContentProvider();

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path) => SelfLink?.BindParentContext(protocolApi, path);

    public BnrRequest<EmptyBody>? BuildDeleteRequest() => SelfLink?.GetDeleteRequestBuilder()?.UseDelete(null).UnwrapResponse(false, 1).Build();
}
