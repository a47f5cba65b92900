/*
 * Builds white, rounded shapes that stretch to fill their container. In both methods a negative
 * radius, including the default of -1, falls back to 16.
 */
using OneApp.Styles;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

namespace OneApp.Controls.Factories
{
	public static class ShapeFactory
	{
		public static Rectangle CreateSquareBox(double cornerRadius = -1)
		{
			// Zero is kept and gives square corners; only a negative value takes the default of
			// 16.
			cornerRadius = cornerRadius >= 0 ? cornerRadius : 16;
			return new Rectangle
			{
				Fill = new SolidColorBrush(RalvinexColors.White),
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				RadiusX = cornerRadius,
				RadiusY = cornerRadius,
			};
		}

		/// <summary>
		/// A null color falls back to white. The radius is set through BoxView.CornerRadius, unlike
		/// the Rectangle's RadiusX and RadiusY.
		/// </summary>
		public static BoxView CreateBoxViewWithCornerRadius(double cornerRadius = -1, Color color = null)
		{
			cornerRadius = cornerRadius >= 0 ? cornerRadius : 16;
			return new BoxView
			{
				BackgroundColor = color ?? RalvinexColors.White,
				HorizontalOptions = LayoutOptions.Fill,
				VerticalOptions = LayoutOptions.Fill,
				CornerRadius = cornerRadius
			};
		}
	}
}
