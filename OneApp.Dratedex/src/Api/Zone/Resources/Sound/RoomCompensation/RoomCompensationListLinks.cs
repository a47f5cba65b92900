/*
 * Holds the create and modify relations from the list's _links, both typed to return a
 * RoomCompensationItem and both null when absent.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensationListLinks
{
    /// <summary>
    /// JsonConstructor points the deserializer at this parameterless constructor.
    /// </summary>
    [JsonConstructor]
    public RoomCompensationListLinks()
    {
        CreateRoomCompensation = null;
    }
    [JsonPropertyName("/relation/create")]
    public BnrLink<RoomCompensationItem>? CreateRoomCompensation { get; set; } = null;
    
    [JsonPropertyName("/relation/modify")]
    public BnrLink<RoomCompensationItem>? ModifyRoomCompensation { get; set; } = null;
}
