/*
 * Holds the room compensation list response: the active id, the entries and the create link.
 * Binding reaches every entry and then the create link, so each item can build its own requests.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensationList:IBnrObject
{
    public RoomCompensationList()
    {
        
    }
    [JsonPropertyName("active")]
    [JsonInclude]
    public string? Active { get; private set; }= null;

    [JsonPropertyName("list")]
    public List<RoomCompensationItem>? RoomCopensations { get; set; } = null;

    [JsonPropertyName("_links")]
    public RoomCompensationListLinks? Links { set;get; } = null;

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        // A response without "list" leaves this null, and then the entries are skipped rather than
        // iterated.
        if (RoomCopensations != null)
        {
            foreach (var item in RoomCopensations)
            {
                item.BindBnrContext(protocolApi, path);
            }
        }
        Links?.CreateRoomCompensation?.BindParentContext(protocolApi, path);
    }
    
    public BnrRequest<RoomCompensationItem>? BuildCreateRoomCompensationRequest( string name)
    {
        // The POST body is a RoomCompensation holding only the name, wrapped under
        // "roomCompensation", and the response is read as the new RoomCompensationItem.
        return Links?.CreateRoomCompensation?.GetRequestBuilder()?.UsePost(
            new Wrapper<RoomCompensation>(new RoomCompensation(name), "roomCompensation"))
            .UnwrapResponse()
            .Build();
    }
}
