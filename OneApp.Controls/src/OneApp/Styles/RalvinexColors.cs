// ReSharper disable MemberCanBePrivate.Global

using Color = Microsoft.Maui.Graphics.Color;

namespace OneApp.Styles;

/*
 * Color Table and where to use it
 *
 * Brand Black   = RGB(24,24,24)          = HEX(#181818)     = "New Black" in design assets
 * Ralvinex Black     = RGB(25, 24, 23)        = HEX(#191817)     = "Black" in design assets
 * Ralvinex White     = RGB(252, 250, 238)     = HEX(#FCFAEE)     = "Anti-flash White" in design assets
 * Meta Grey     = RGB(140, 139, 139)     = #8C8B8B          = Headline - Headline Meta
 * Highlight Grey= RGB(209, 209, 209)     = #D1D1D1          = Text - Highlight      on  White
 * Selected Grey = RGB(229, 229, 229)     = #E5E5E5          = Text - Selected       on  White
 * Action Grey   = RGB(248, 248, 248)     = #F8F8F8          = Bottom Tab Screen     on  White
 * Action Black  = RGB(32, 32, 32)        = #202020          = Bottom Tab Screen     on  Black
 * Highlight Red = RGB(244, 67, 54)       = #F44336          = Highlighted Delete Field (hexadecimal: #F44336)
 *
 */

public static class RalvinexColors
{
	/// <summary>
	/// White with zero alpha; as the first stop of BottomWhiteGradientBrush it means only alpha
	/// changes across that fade, going from 0 to 1 toward White.
	/// </summary>
	public static readonly Color Transparent = Color.FromRgba(255, 255, 255, 0);
	public static readonly Color White = Color.FromRgb(255, 255, 255);
	public static readonly Color Black = Color.FromRgb(0, 0, 0);

	public static readonly Color MetaGrey = Color.FromRgb(140, 139, 139);
	public static readonly Color HighlightGrey = Color.FromRgb(209, 209, 209);
	public static readonly Color SelectedGrey = Color.FromRgb(229, 229, 229);
	public static readonly Color ActionGrey = Color.FromRgb(248, 248, 248);

	public static readonly Color RalvinexBlack = Color.FromRgb(25, 24, 23);
	public static readonly Color RalvinexWhite = Color.FromRgb(252, 250, 238);
	public static readonly Color HighlightBlack = Color.FromRgb(77, 77, 77);
	public static readonly Color SelectedBlack = Color.FromRgb(57, 57, 57);
	public static readonly Color ActionBlack = Color.FromRgb(32, 32, 32);

	public static readonly Color WarningRed = Color.FromRgb(191, 40, 57);
	public static readonly Color HighlightRed = Color.FromRgb(244, 67, 54);

	public static readonly Color SuccessGreen = Color.FromRgb(27, 150, 54);
	/// <summary>
	/// Static fields initialize in declaration order, so this must stay below SuccessGreen;
	/// MultiplyAlpha scales its alpha of 1 by 0.2, giving 0.2 with the same RGB.
	/// </summary>
	public static readonly Color SuccessGreenSemiTransparent = SuccessGreen.MultiplyAlpha(0.2f);

	public static readonly Color RalvinexYellow = Color.FromRgb(255, 195, 86);
	public static readonly Color RalvinexGreen = Color.FromHex("#00A594");
	public static readonly Color Red = Color.FromRgb(246, 75, 75);

	public static readonly Color IxsavexBlue = Color.FromRgb(52, 118, 166);
	public static readonly Color IxsavexGreen = Color.FromRgb(125, 176, 100);
	public static readonly Color IxsavexRed = Color.FromRgb(229, 104, 84);

	/// <summary>
	/// Points at the same instance as Red above rather than a separate value, so it is the same
	/// 246,75,75 color.
	/// </summary>
	public static readonly Color ErrorTextColor = Red;
	public static readonly Color BrandBlack = Color.FromRgb(24,24, 24);

	public static readonly Color SeaShell = Color.FromRgb(241, 241, 241);

	/// <summary>
	/// The alpha byte 255 makes this opaque; its partner below uses 128, about 0.5 alpha (128/255),
	/// for the middle stop of TidalCardGradientBrush.
	/// </summary>
	public static readonly Color TidalInfoCardBackgroundColor = Color.FromRgba(44, 48, 57, 255);
	public static readonly Color TidalInfoCardBackgroundSemiTransparentColor = Color.FromRgba(44, 48, 57, 128);


	public static readonly Color TidalSecondaryInfoCardBackgroundColor = Color.FromRgba(54, 56, 57, 255);
	public static readonly Color TidalSecondaryInfoCardBackgroundSemiTransparentColor = Color.FromRgba(54, 56, 57, 128);

	public static readonly Color SpotifyLinkColor = Color.FromRgb(29, 185, 84);

	/// <summary>
	/// Alpha byte 127 gives roughly half opacity (127/255 ≈ 0.5).
	/// </summary>
	public static readonly Color SearchBarColor = Color.FromRgba(222, 222, 225, 127);

	public static readonly Color BatteryPurple = Color.FromHex("#A980FF");
	/// <summary>
	/// Same ordering rule as the green variant: BatteryPurple must be initialized first, and the
	/// result keeps its RGB at 0.2 alpha.
	/// </summary>
	public static readonly Color BatteryPurpleSemiTransparent = BatteryPurple.MultiplyAlpha(0.2f);
	public static readonly Color GreyDisabled = Color.FromRgb(204, 216, 216);
	public static readonly Color DeleteRed = Color.FromRgb(237, 91, 91);

	public static readonly Color PresetDividerColorTop = Color.FromRgb(26, 0, 0);
	/// <summary>
	/// These three are aliases holding the same instances as ActionGrey, SelectedGrey and
	/// RalvinexBlack, so they must be declared after them.
	/// </summary>
	public static readonly Color LightSliderColor = ActionGrey;
	public static readonly Color DarkSliderColor = SelectedGrey;
	public static readonly Color TextLightMode = RalvinexBlack;

	public static readonly Color DarkModeGrey = Color.FromRgb(34, 34, 34);

	/// <summary>
	/// Brushes are single shared static instances, so changing a stop or point on one at runtime
	/// changes it for every view that uses it. This one runs top (0,0) to bottom (0,1) in relative
	/// coordinates, from transparent white to opaque white.
	/// </summary>
	public static readonly GradientBrush BottomWhiteGradientBrush = new LinearGradientBrush
	{
		StartPoint = new Point(0, 0),
		EndPoint = new Point(0, 1),
		GradientStops = new GradientStopCollection
		{
			new GradientStop { Color = Transparent, Offset = 0.0f },
			new GradientStop { Color = White, Offset = 1.0f }
		}
	};

	/// <summary>
	/// The gradient axis starts at 10% of the height, so offset 0.8 falls at 0.1 + 0.8 × 0.9 = 0.82
	/// of the height, where the color reaches half alpha before fading to fully transparent at the
	/// bottom.
	/// </summary>
	public static readonly GradientBrush TidalCardGradientBrush = new LinearGradientBrush
	{
		StartPoint = new Point(0, 0.1),
		EndPoint = new Point(0, 1),
		GradientStops = new GradientStopCollection
		{
			new GradientStop { Color = TidalInfoCardBackgroundColor, Offset = 0.0f },
			new GradientStop { Color = TidalInfoCardBackgroundSemiTransparentColor, Offset = 0.8f },
			new GradientStop { Color = Colors.Transparent, Offset = 1.0f }
		}
	};

	/// <summary>
	/// Same layout as TidalCardGradientBrush with the secondary colors; the half-alpha stop at 0.9
	/// lands at 0.1 + 0.9 × 0.9 = 0.91 of the height.
	/// </summary>
	public static readonly GradientBrush TidalSecondaryCardGradientBrush = new LinearGradientBrush
	{
		StartPoint = new Point(0, 0.1),
		EndPoint = new Point(0, 1),
		GradientStops = new GradientStopCollection
		{
			new GradientStop { Color = TidalSecondaryInfoCardBackgroundColor, Offset = 0.0f },
			new GradientStop { Color = TidalSecondaryInfoCardBackgroundSemiTransparentColor, Offset = 0.9f },
			new GradientStop { Color = Colors.Transparent, Offset = 1.0f }
		}
	};

	/// <summary>
	/// Opaque black at 30% of the height fading linearly to transparent at the bottom edge.
	/// </summary>
	public static readonly GradientBrush TopBlackGradientBrush = new LinearGradientBrush
	{
		StartPoint = new Point(0, 0.3),
		EndPoint = new Point(0, 1),
		GradientStops = new GradientStopCollection
		{
			new GradientStop { Color = Colors.Black, Offset = 0.0f },
			new GradientStop { Color = Colors.Transparent, Offset = 1.0f }
		}
	};
}
