/*
 * Wraps a RoomCompensationState under "state", so a RoomCompensation serializes it as {"state":
 * {"state": value}}; the private setter with JsonInclude still lets the deserializer fill it.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Types;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensationMeasurement
{
    public RoomCompensationMeasurement(Api.Types.RoomCompensationState state)
    {
        State = state;
    }


    [JsonPropertyName("state")]
    [JsonInclude]
    public Api.Types.RoomCompensationState State { get; private set; }
}
