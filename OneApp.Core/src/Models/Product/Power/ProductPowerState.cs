namespace OneApp.Core.Models.Product.Power;

/// <summary>
/// Product power states. Active, Normal and POWERON all alias On.
/// </summary>
public enum ProductPowerState
{
	Unknown,
	AllStandby,
	DeepSleep,
	On,
	Reboot,
	ShallowSleep,
	Sleep,
	Standby,
	Active = On,
	Normal = On,
	POWERON = On
}
