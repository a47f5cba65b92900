/*
 * Serves as the room compensation body nested inside create and modify-state requests, carrying a
 * friendly name and a measurement state. It has no links, so binding does nothing.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensation:IBnrObject
{
    public RoomCompensation() { }

    public RoomCompensation(string friendlyName)
    {
        FriendlyName = friendlyName;
    }

    /// <summary>
    /// The private setter keeps the name fixed after construction, and JsonInclude still lets the
    /// deserializer fill it.
    /// </summary>
    [JsonPropertyName("friendlyName")]
    [JsonInclude]
    public string? FriendlyName { get; private set; } = null;

    [JsonPropertyName("state")]
    public RoomCompensationMeasurement? State { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        
    }
}
