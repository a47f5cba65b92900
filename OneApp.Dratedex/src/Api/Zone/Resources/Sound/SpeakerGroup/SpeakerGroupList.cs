/*
 * List of speaker groups with the active group number and a create link. Binding passes the
 * context to every item and to the create link. BuildCreateSpeakerGroupRequest then POSTs the
 * given group through that link and returns null if the device offered no create relation.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

public class SpeakerGroupList : IBnrObject
{
    [JsonPropertyName("active")] public int? Active { get; set; }

    [JsonPropertyName("list")] public List<SpeakerGroupItem> SpeakerGroups { get; set; }

    [JsonPropertyName("_links")] public SpeakerGroupListLinks Links { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        if (SpeakerGroups != null)
        {
            foreach (var item in SpeakerGroups)
            {
                item.BindBnrContext(protocolApi, path);
            }
        }

        // SpeakerGroupListLinks is not an IBnrObject, so the create link is bound here directly.
        Links?.CreateSpeakerGroup?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<SpeakerGroup> BuildCreateSpeakerGroupRequest(
        SpeakerGroup speakerGroup)
    {
        return Links?.CreateSpeakerGroup?.GetRequestBuilder()
            ?.UsePost(speakerGroup)
            .UnwrapResponse(true).Build();
    }
}
