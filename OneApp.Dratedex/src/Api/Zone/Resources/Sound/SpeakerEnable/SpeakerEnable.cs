/*
 * Model of the enabled-speakers setting as the device returns it, with its capabilities and a
 * modify link read from _links. BindBnrContext must run before BuildModifySpeakerEnableRequest,
 * since the link needs the parent context. The request PUTs the current EnabledSpeakers enum name
 * under an enabledSpeakers key.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable;

public class SpeakerEnable : IBnrObject
{
    [JsonPropertyName("_links")]
    [JsonInclude]
    private BnrModifyLink<EmptyBody> _modifyLink;

    public SpeakerEnable()
    {
    }

    [JsonPropertyName("enabledSpeakers")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public EnabledSpeakers EnabledSpeakers { get; set; }

    [JsonPropertyName("_capabilities")] public BnrCapabilities Capabilities { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _modifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<EmptyBody> BuildModifySpeakerEnableRequest()
    {
        // The null-conditional chain returns null when the response held no _links entry or the
        // link gave no builder.
        return _modifyLink?.GetRequestBuilder()?.UnwrapResponse()
            .UsePut(new Wrapper<string>(EnabledSpeakers.ToString(),
                "enabledSpeakers")).Build();
    }
}
