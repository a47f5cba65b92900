using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Device.Profiles.Power;

namespace OneApp.Dratedex.Api.Home.Trigger;

public class SetPowerStateActionValue : IActionValue
{
    [JsonConstructor]
    public SetPowerStateActionValue()
    {
    }

    public SetPowerStateActionValue(PowerState powerState)
    {
        PowerState = powerState;
    }

    [JsonIgnore]
    public ActionType ActionType => ActionType.SetPowerState;

    [JsonPropertyName("powerState")]
    public PowerState PowerState { get; set; }
}
