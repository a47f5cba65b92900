/*
 * Holds the active speaker-group number and a modify link. The constructor with the active
 * parameter is the only one, so deserialization fills Active through it. JsonInclude lets the
 * private setter and the private link field take part in serialization.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

public class SpeakerGroupActive : IBnrObject
{
    public SpeakerGroupActive(int active)
    {
        Active = active;
    }

    [JsonInclude] public int Active { get; private set; }

    [JsonPropertyName("_links")]
    [JsonInclude]
    private BnrModifyLink<EmptyBody> _modifyLink;

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _modifyLink?.BindParentContext(protocolApi, path);
    }
}
