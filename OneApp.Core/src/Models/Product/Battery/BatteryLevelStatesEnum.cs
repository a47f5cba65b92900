/*
 * Three battery level states, each also reachable through a percentage-band alias name.
 */
namespace OneApp.Core.Models.Product.Battery;

public enum BatteryLevelStatesEnum
{
	BatteryOk,
	BatteryLow,
	BatteryWarning,
	GreaterThanTwentyPercent = BatteryOk,
	TenTwentyPercent = BatteryLow,
	LowerThanTenPercent = BatteryWarning
}
