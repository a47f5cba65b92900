/*
 * Represents one entry of the room compensation list, and the deserializer alone fills its fields
 * through private setters marked JsonInclude. Its modify and delete links live in
 * RoomCompensationItemLinks, and binding forwards to them. The two builders return null when the
 * matching link is absent.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensationItem:IBnrObject
{
    [JsonPropertyName("id")]
    [JsonInclude]
    public string? Id { get; private set; } = null;

    [JsonPropertyName("friendlyName")]
    [JsonInclude]
    public string? FriendlyName { get; private set; } = null;

    [JsonPropertyName("state")]
    [JsonInclude]
    public RoomCompensationMeasurement? MeasurementState { get; private set; } = null;

    [JsonPropertyName("_links")]
    [JsonInclude]
    private RoomCompensationItemLinks? Links { get; set; } = null;
     public RoomCompensationItem()
     {
        
     }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Links?.BindBnrContext(protocolApi, path);
    }

    /// <summary>
    /// Sends a RoomCompensation with only State set, wrapped under "roomCompensation", so the state
    /// value ends up nested as state.state and FriendlyName stays null.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyStateRequest(Api.Types.RoomCompensationState state)
    {
        var inner = new RoomCompensation
        {
            State = new RoomCompensationMeasurement(state)
        };

        return Links?.ModifyLink?.GetRequestBuilder()?.UsePut(
            new Wrapper<RoomCompensation>(inner, "roomCompensation"))
            .UnwrapResponse(unwrapAroundDelegate: false)
            .Build();
    }

    public BnrRequest<EmptyBody>? BuildDeleteRequest()
    {
        // Uses the "/relation/delete" link only, and the request carries no body.
        return Links?.DeleteLink?.GetRequestBuilder()?.UseDelete().UnwrapResponse(unwrapAroundDelegate: false).Build();
    }
}
