/*
 * Represents one entry in the sound mode list, with read-only id, name and loudness set through
 * its constructor and JsonInclude. Its self and modify links live in a private field, and binding
 * forwards to them. The get builder fetches the full SoundMode for this entry, while the modify
 * builder sends a new ref carrying the same id. Both return null when the entry came without
 * links.
 */
using System;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

public class SoundModeRef : IBnrObject
{
    /// <summary>
    /// The only public constructor, so the deserializer calls it and matches id, friendlyName and
    /// loudness by parameter name.
    /// </summary>
    public SoundModeRef(int id, string friendlyName, bool loudness)
    {
        this.Id = id;
        this.FriendlyName = friendlyName;
        this.Loudness = loudness;
    }

    [JsonInclude]
    public int Id { get; private set; }

    [JsonInclude]
    public string FriendlyName { get; private set; }

    public int? Digit { get; private set; }

    [JsonInclude]
    public bool Loudness { get; private set; }

    [JsonPropertyName("_links")]
    [JsonInclude]
    private BnrSelfModifyLinks<SoundMode, EmptyBody>? _selfModifyLinks;

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _selfModifyLinks?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<SoundMode>? BuildGetRequest()
    {
        return _selfModifyLinks?.GetSelfRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    public BnrRequest<EmptyBody>? BuildModifyRequest(String newFriendlyName, bool loudness)
    {
        // The PUT body is a fresh ref with this Id, the new name and the new loudness; its Digit
        // and links stay null.
        return _selfModifyLinks?.GetModifyRequestBuilder()?.UsePut(new SoundModeRef(this.Id, newFriendlyName, loudness)).UnwrapResponse(unwrapAroundDelegate: false).Build();
    }
}
