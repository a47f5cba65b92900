/*
 * Models a listening preset as read from the device: ListeningPreset holds an optional sound mode,
 * speaker group and link set, and ListeningPresetActive holds the active preset value with its
 * modify link. Binding hands one protocol API and path down to each nested object that has links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset;

public class ListeningPreset : IBnrObject
{
    public int? Id { get; set; }
    
    public string? FriendlyName { get; set; }

    public SoundMode.SoundMode? SoundMode { get; set; }

    public SpeakerGroup.SpeakerGroup ? SpeakerGroup { get; set; }

    [JsonPropertyName("_links")]
    public ListeningPresetLinks? Links { get; set; }

    /// <summary>
    /// Each child is optional, so a preset without a mode, speaker group or _links still binds
    /// without error.
    /// </summary>
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        SoundMode?.BindBnrContext(protocolApi, path);
        SpeakerGroup?.BindBnrContext(protocolApi, path);
        Links?.BindBnrContext(protocolApi, path);
    }
}

public class ListeningPresetActive : IBnrObject
{
    public ListeningPresetActive(string active)
    {
        Active = active;
    }

    public string Active { get; private set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; init; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<EmptyBody>? BuildModifyRequest(string active)
    {
        // Returns null when the response had no modify link; the PUT body is a fresh object
        // holding only the new value.
        return ModifyLink?.GetRequestBuilder()?.UsePut(new ListeningPresetActive(active)).UnwrapResponse().Build();
    }
}
