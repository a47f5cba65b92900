/*
 * Represents one listening preset entry whose _links block is read into a private field. That
 * field provides the self, modify, delete and move relations, and every builder goes through it.
 * Each builder returns null when the entry came without links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset;

public class ListeningPresetItem: IBnrObject
{
    public string Id { get; set; }
    
    public string FriendlyName { get; set; }

    public SoundMode.SoundMode? SoundMode { get; set; }

    public SpeakerGroup.SpeakerGroup ? SpeakerGroup { get; set; }

    [JsonPropertyName("_links")]
    [JsonInclude]
    private BnrSelfModifyDeleteMoveLinks<ListeningPreset, EmptyBody, EmptyBody, EmptyBody>? _selfModifyDeleteMoveLinks;
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _selfModifyDeleteMoveLinks?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<ListeningPreset>? BuildGetRequest()
    {
        return _selfModifyDeleteMoveLinks?.GetSelfRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    public BnrRequest<EmptyBody>? BuildModifyRequest(string friendlyName )
    {
        // The PUT body is a new item with only FriendlyName set, so the other fields go out at
        // their defaults.
        return _selfModifyDeleteMoveLinks?.GetModifyRequestBuilder()?.UsePut(new ListeningPresetItem() { FriendlyName = friendlyName }).UnwrapResponse().Build();
    }

    public BnrRequest<EmptyBody>? BuildMoveRequest(string id, int moveToIndex)
    {
        // Binds both path parameters before building, for example id "3" and moveToIndex 0 give
        // id=3 and moveto=0, and the move is sent as a GET.
        return _selfModifyDeleteMoveLinks?.GetMoveRequestPathBinder()?.BindParam("id", id).BindParam("moveto", moveToIndex).GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    public BnrRequest<EmptyBody>? BuildDeleteRequest(string friendlyName)
    {
        // Passes unwrapAroundDelegate: false, while the get, modify and move requests keep the
        // default unwrapping.
        return _selfModifyDeleteMoveLinks?.GetDeleteRequestBuilder()?.UseDelete().UnwrapResponse(unwrapAroundDelegate: false).Build();
    }
}
