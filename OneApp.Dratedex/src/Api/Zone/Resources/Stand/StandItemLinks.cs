/*
 * Holds a stand item's modify, persist and delete links from its JSON. Binding passes the same
 * protocol API and path to each link that is present and skips absent ones.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand;

public class StandItemLinks : IBnrObject
{
    [JsonPropertyName("/relation/modify")]
    public BnrLink<EmptyBody>? ModifyLink { get; set; }
    [JsonPropertyName("/relation/persist")]
    public BnrLink<EmptyBody>? PersistLink { get; set; }
    [JsonPropertyName("/relation/delete")]
    public BnrLink<EmptyBody>? DeleteLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
        PersistLink?.BindParentContext(protocolApi, path);
        DeleteLink?.BindParentContext(protocolApi, path);
    }
}
