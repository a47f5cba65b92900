/*
 * Draws a small icon at the top of the canvas whenever the center icon is not shown, so this
 * painter and the center painter never draw an icon at the same time. GetIndicatorPathIfAny picks
 * SVG path data from the charging state and the chosen indicator type. DrawIcon then parses that
 * path, colors it by battery level, scales it by the display density and centers it horizontally
 * at the top edge.
 */
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Styles;
using OneApp.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Maui;

namespace OneApp.Views.ProductControl.Battery.Painters;

public class BatteryIconTopIndicatorPainter : BatteryPainterBase
{
	public override void Draw(BatteryPainterDataBlock dataBlock)
	{
		// This uses the same test that BatteryCenterIconPainter uses to decide to draw, so exactly
		// one of the two icons appears.
		if (IsShowingCenterLightning(dataBlock))
		{
			return;
		}

		DrawIcon(dataBlock);
	}

	private string GetIndicatorPathIfAny(BatteryPainterDataBlock dataBlock)
	{
		var type = dataBlock.IndicatorIconsIcons;

		// When charging, the switch is skipped and the path after the loop is returned. When not
		// charging, every branch returns, so the body runs only once.
		while (!dataBlock.IsCharging)
		{
			switch (type)
			{
				case BatteryIndicatorIconsEnum.MinutesToGo:
					return "M0.597891 0.69H2.62289V10.125H6.25289V12H0.597891V0.69Z";
				case BatteryIndicatorIconsEnum.HoursAndMinutesToGo:
					return "M0.653067 12V0.69H3.89307C4.53307 0.69 5.07307 0.78 5.51307 0.959999C5.95307 1.13 6.32807 1.37 6.63807 1.68C6.94807 1.98 7.18807 2.335 7.35807 2.745C7.52807 3.155 7.61307 3.595 7.61307 4.065C7.61307 4.535 7.52807 4.975 7.35807 5.385C7.18807 5.795 6.94807 6.15 6.63807 6.45C6.44807 6.64 6.23307 6.805 5.99307 6.945C5.75307 7.085 5.48807 7.195 5.19807 7.275L8.28807 12H5.97807L2.70807 6.945H2.67807V12H0.653067ZM2.67807 5.685H3.65307C4.03307 5.685 4.32807 5.645 4.53807 5.565C4.75807 5.475 4.94307 5.36 5.09307 5.22C5.38307 4.93 5.52807 4.56 5.52807 4.11C5.52807 3.66 5.38307 3.29 5.09307 3C4.94307 2.85 4.75807 2.735 4.53807 2.655C4.32807 2.575 4.03307 2.535 3.65307 2.535H2.67807V5.685Z";
				case BatteryIndicatorIconsEnum.PercentageAndMinutesToGo:
					return "M6.4915 12.21C5.6615 12.21 4.8915 12.06 4.1815 11.76C3.4715 11.46 2.8515 11.045 2.3215 10.515C1.7915 9.975 1.3765 9.35 1.0765 8.64C0.786504 7.93 0.641504 7.165 0.641504 6.345C0.641504 5.525 0.786504 4.76 1.0765 4.05C1.3765 3.34 1.7915 2.72 2.3215 2.19C2.8515 1.65 3.4715 1.23 4.1815 0.929999C4.8915 0.63 5.6615 0.48 6.4915 0.48C7.0215 0.48 7.5215 0.545 7.9915 0.674999C8.4715 0.804999 8.9165 0.989999 9.3265 1.23V3.33C8.9665 3.04 8.5565 2.815 8.0965 2.655C7.6465 2.495 7.1615 2.415 6.6415 2.415C5.8915 2.415 5.2215 2.59 4.6315 2.94C4.0415 3.28 3.5765 3.745 3.2365 4.335C2.8965 4.925 2.7265 5.595 2.7265 6.345C2.7265 7.085 2.8965 7.755 3.2365 8.355C3.5765 8.945 4.0415 9.415 4.6315 9.765C5.2215 10.105 5.8915 10.275 6.6415 10.275C7.1615 10.275 7.6465 10.195 8.0965 10.035C8.5565 9.865 8.9665 9.64 9.3265 9.36V11.46C8.9165 11.7 8.4715 11.885 7.9915 12.015C7.5215 12.145 7.0215 12.21 6.4915 12.21Z";	
				// Any other enum value, including NoIndicator, lands here.
				default:
					//centered battery icon for "no indicator"
					return "M2.375 6H11.625L11.625 10H2.375L2.375 6ZM0.5 6C0.5 4.89543 1.33947 4 2.375 4H11.625C12.6605 4 13.5 4.89543 13.5 6V10C13.5 11.1046 12.6605 12 11.625 12H2.375C1.33947 12 0.5 11.1046 0.5 10V6ZM16 7.5C16 6.67157 15.3284 6 14.5 6V10C15.3284 10 16 9.32843 16 8.5V7.5Z";
			}
		}

		//bolt icon while charging
		return "M9.5145 2.14241C9.98808 2.42656 10.1416 3.04082 9.85749 3.5144L7.76619 6.99991H10C10.3603 6.99991 10.6927 7.1937 10.8702 7.50721C11.0477 7.82072 11.0429 8.20547 10.8575 8.5144L7.85749 13.5144C7.57334 13.988 6.95908 14.1415 6.4855 13.8574C6.01192 13.5733 5.85836 12.959 6.14251 12.4854L8.23381 8.99991H6C5.63973 8.99991 5.30731 8.80611 5.1298 8.49261C4.95229 8.1791 4.95715 7.79434 5.14251 7.48541L8.14251 2.48541C8.42666 2.01183 9.04092 1.85827 9.5145 2.14241Z";
	}

	private void DrawIcon(BatteryPainterDataBlock dataBlock)
	{
		var canvas = dataBlock.Args.Surface.Canvas;

		var path = GetIndicatorPathIfAny(dataBlock);
		var batteryLevelState = GetBatteryLevelState(dataBlock.BatteryInfo);
		var color = RalvinexColors.RalvinexBlack.ToSKColor();

		// Only the below-10% band turns the icon red, and only while not charging. Null info falls
		// into the top band, so it stays black.
		if (batteryLevelState == BatteryLevelStatesEnum.LowerThanTenPercent && !dataBlock.IsCharging)
		{
			color = RedWarningColor;
		}

		//NOTE: it's most beneficial to change the color of the batteryIcon when not charging and below 10% only

		using var p = new SKPaint();
		p.Color = color;
		p.Style = SKPaintStyle.Fill;
		p.IsAntialias = true;

		using var m = SKPath.ParseSvgPathData(path);
		// The even-odd rule makes nested subpaths cut holes instead of filling over each other.
		m.FillType = SKPathFillType.EvenOdd;

		var bounds = new SKRect();
		// The bounds are taken from the untransformed path, in the SVG's own units.
		m.GetBounds(out bounds);

		// For example, with MidX 8 and a scale of 3, iconX is 24. On a 300 px wide canvas the
		// shift is 150 - 24 = 126, which puts the icon's midpoint at x = 150.
		float iconScale = MainDisplayHelper.DensityAsFloat;
		float iconX = bounds.MidX * iconScale;
		float xTranslation = dataBlock.Args.Info.Width * 0.5f - iconX;

		// Scaling must happen before translating, because xTranslation was computed from the
		// scaled midpoint. No vertical shift is applied, so the icon keeps its scaled y position
		// from the top edge.
		m.Transform(SKMatrix.CreateScale(iconScale, iconScale));
		m.Transform(SKMatrix.CreateTranslation(xTranslation, 0));

		canvas.DrawPath(m, p);
	}
}
