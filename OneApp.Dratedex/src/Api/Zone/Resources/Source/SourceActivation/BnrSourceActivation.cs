/*
 * Source-activation settings as read from the zone, with a modify link. Binding connects only that
 * link to the protocol API and path, since the experience has no links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation;

public class BnrSourceActivation : IBnrObject
{
    [JsonPropertyName("/relation/modify")]
    public BnrLink<EmptyBody>? ModifyLink { get; set; }

    [JsonPropertyName("primaryExperience")]
    public SourceActivationExperience? PrimaryExperience { get; set; }
    
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }
}
