namespace OneApp.Core.Models.Product.Power;

/// <summary>
/// Battery charge states. Discharging and NotCharging alias OnBattery, and both charging-source
/// names alias Charging.
/// </summary>
public enum BatteryChargeState
{
	OnBattery,
	Charging,
	Unknown,
	None,
	Completed,
	Empty,
	Discharging = OnBattery,
	NotCharging = OnBattery,
	ChargingFromLimitedSource = Charging,
	ChargingFromStrongSource = Charging
}
