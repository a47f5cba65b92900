/*
 * Holds the "/relation/modify" and "/relation/delete" entries of an item's _links, either of which
 * may be absent. Binding gives whichever links are present the same protocol API and path.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensationItemLinks
{
    public RoomCompensationItemLinks()
    {
        ModifyLink = null;
        DeleteLink = null;
    }
    [JsonPropertyName("/relation/modify")]
    public BnrLink<EmptyBody>? ModifyLink { get; set; } = null;

    [JsonPropertyName("/relation/delete")]
    public BnrLink<EmptyBody>? DeleteLink { get; set; } = null;

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
        DeleteLink?.BindParentContext(protocolApi, path);
    }
}
