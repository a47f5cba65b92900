/*
 * Entry in the speaker-group list, giving a group's name, id and digit and a link pair used to
 * read the full SpeakerGroup or rename it. BindBnrContext must run before either builder, and
 * without the link both builders return null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

public class SpeakerGroupItem : IBnrObject
{
    [JsonConstructor]
    public SpeakerGroupItem()
    {
    }

    public SpeakerGroupItem(string friendlyName)
    {
        FriendlyName = friendlyName;
    }

    [JsonPropertyName("friendlyName")] public string FriendlyName { get; init; }

    [JsonPropertyName("id")] public int? Id { get; init; }

    [JsonPropertyName("digit")] public int? Digit { get; init; }

    [JsonPropertyName("_links")]
    public BnrSelfModifyLinks<SpeakerGroup, EmptyBody> SelfModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        SelfModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<SpeakerGroup> BuildGetRequest()
    {
        // The self side of the link reads the full SpeakerGroup, including its speakers and its
        // own links.
        return SelfModifyLink?.GetSelfRequestBuilder()?.UseGet().UnwrapResponse(true).Build();
    }

    public BnrRequest<EmptyBody> BuildModifyRequest(string friendlyName)
    {
        // The PUT body is a new item holding only the new friendly name, so its id, digit and link
        // stay unset.
        return SelfModifyLink?.GetModifyRequestBuilder()?.UsePut(new SpeakerGroupItem(friendlyName))
            .UnwrapResponse(true).Build();
    }
}
