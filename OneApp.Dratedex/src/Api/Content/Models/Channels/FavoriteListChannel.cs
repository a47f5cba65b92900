/*
 * Channel entry in a favorite list, holding its number (0 until set), the channel, and a self link
 * read from _links. The provider comes from the channel, so it is null when Channel is null.
 * BindBnrContext binds only that self link to the protocol API and path.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Channels;

public class FavoriteListChannel : PlayableContent
{
    public FavoriteListChannel() : base(null)
    {
        Number = 0;
    }

    [JsonPropertyName("number")]
    public int Number { get; set; }

    [JsonPropertyName("channel")]
    public Channel? Channel { get; set; }

    [JsonPropertyName("_links")]
    [JsonInclude]
    private BnrSelfLink<FavoriteListChannel>? _selfLink;

    public int? PlayNowOffset { get; set; }

    public override ContentProvider? GetContentProvider() => Channel?.GetContentProvider();

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _selfLink?.BindParentContext(protocolApi, path);
    }
}
