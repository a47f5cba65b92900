using OneApp.Helpers;

namespace OneApp.Views.ProductControl.Battery.Helpers;

/// <summary>
/// Sizes shared by the painters of the battery gauge.
/// </summary>
public static class BatteryArcHelper
{
	/// <summary>
	/// Stroke of the arc showing the current level, a little wider than the 5.5 dp background arc
	/// so it covers it.
	/// </summary>
	public static float BatteryCurrentPowerArchStrokeWidthInPx => MainDisplayHelper.ConvertDpsToPixelsFloat(6);
}
