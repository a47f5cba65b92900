/*
 * Serves as the activation body, carrying the id of the room compensation to make active under
 * "active". It has no links, so binding does nothing.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensationActive: IBnrObject
{
    public RoomCompensationActive(string active)
    {
        Active = active;
    }

    [JsonPropertyName("active")]
    public string? Active { get; set; } = null;
    

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        
    }
}
