/*
 * Battery indicator icons, and the time or percentage formats shown with them.
 */
namespace OneApp.Core.Models.Product.Battery;

public enum BatteryIndicatorIconsEnum
{
	BatteryIcon,
	Left,
	Right,
	Case,
	Primary,
	NoIndicator,
	HoursAndMinutesToGo,
	LeftSide,
	MinutesToGo,
	PercentageAndMinutesToGo,
	RightSide
}
