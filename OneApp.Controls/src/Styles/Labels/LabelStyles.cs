/*
 * Extension methods that give each label type a fixed typographic style: color, font family and
 * size from Typography, line height, and character spacing derived from the font size. Some types
 * also get a line limit and truncation. Each call assigns only the properties it lists, so
 * anything it leaves out keeps the label's earlier value, such as MaxLines on H1 or alignment on
 * the B labels. Calling ApplyStyle again sets the same values.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Styles.Labels;

public static class LabelStyles
{
    /// <summary>
    /// Black text shared by several styles; H2 to H4 assign Colors.Black directly, which is the
    /// same color.
    /// </summary>
    private static readonly Color _defaultTextColor = Colors.Black;

    public static void ApplyStyle(this H1Label label)
    {
        label.TextColor = _defaultTextColor;
        label.FontFamily = Typography.H1LabelFont;
        label.FontSize = Typography.H1LabelFontSize;
        label.HorizontalTextAlignment = TextAlignment.Start;
        // MAUI treats LineHeight as a multiplier of the font's default line height, so 0.88 draws
        // H1 lines tighter than normal.
        label.LineHeight = 0.88f;
        // Spacing scales with size: 50 × 0.04 gives 2.0 for H1.
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.H1LabelFontSize);
    }

    public static void ApplyStyle(this H2Label label)
    {
        label.TextColor = Colors.Black;
        label.FontFamily = Typography.H2LabelFont;
        label.FontSize = Typography.H2LabelFontSize;
        // Two lines at most; no LineBreakMode is set here, so overflow handling stays as the label
        // already had it.
        label.MaxLines = 2;
        label.HorizontalTextAlignment = TextAlignment.Start;
        label.LineHeight = 0.92f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.H2LabelFontSize);
    }

    public static void ApplyStyle(this H3Label label)
    {
        label.TextColor = Colors.Black;
        label.FontFamily = Typography.H3LabelFont;
        label.FontSize = Typography.H3LabelFontSize;
        label.MaxLines = 2;
        label.HorizontalTextAlignment = TextAlignment.Start;
        label.LineHeight = 1.14f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.H3LabelFontSize);
    }

    public static void ApplyStyle(this H4Label label)
    {
        label.TextColor = Colors.Black;
        label.FontFamily = Typography.H4LabelFont;
        label.FontSize = Typography.H4LabelFontSize;
        label.MaxLines = 2;
        label.HorizontalTextAlignment = TextAlignment.Start;
        label.LineHeight = 1.01f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.H4LabelFontSize);
    }

    /// <summary>
    /// H5, B21 and B41 are the styles drawn in the meta grey rather than black.
    /// </summary>
    public static void ApplyStyle(this H5Label label)
    {
        label.TextColor = RalvinexColors.MetaGrey;
        label.FontFamily = Typography.H5LabelFont;
        label.FontSize = Typography.H5LabelFontSize;
        label.HorizontalTextAlignment = TextAlignment.Start;
        label.LineHeight = 1.09f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.H5LabelFontSize);
    }

    /// <summary>
    /// A single line, where text that doesn't fit ends with an ellipsis at the tail.
    /// </summary>
    public static void ApplyStyle(this B11Label label)
    {
        label.TextColor = _defaultTextColor;
        label.FontFamily = Typography.B11Font;
        label.FontSize = Typography.B11FontSize;
        label.MaxLines = 1;
        label.LineBreakMode = LineBreakMode.TailTruncation;
        label.LineHeight = 1.08f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.B11FontSize);
    }

    /// <summary>
    /// Unlike B11, no MaxLines is set, so tail truncation works with whatever line limit the label
    /// already has.
    /// </summary>
    public static void ApplyStyle(this B12Label label)
    {
        label.TextColor = _defaultTextColor;
        label.FontFamily = Typography.B12Font;
        label.FontSize = Typography.B12FontSize;
        label.LineBreakMode = LineBreakMode.TailTruncation;
        label.LineHeight = 1.08f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.B12FontSize);
    }

    public static void ApplyStyle(this B21Label label)
    {
        label.TextColor = RalvinexColors.MetaGrey;
        label.FontFamily = Typography.B21LabelFont;
        label.FontSize = Typography.B21LabelFontSize;
        label.MaxLines = 1;
        label.LineBreakMode = LineBreakMode.TailTruncation;
        label.LineHeight = 1.05f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.B21LabelFontSize);
    }

    public static void ApplyStyle(this B22Label label)
    {
        label.TextColor = _defaultTextColor;
        label.FontFamily = Typography.B22LabelFont;
        label.FontSize = Typography.B22LabelFontSize;
        label.MaxLines = 1;
        label.LineBreakMode = LineBreakMode.TailTruncation;
        label.LineHeight = 1.05f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.B22LabelFontSize);
    }

    public static void ApplyStyle(this B31Label label)
    {
        label.TextColor = _defaultTextColor;
        label.FontFamily = Typography.B31LabelFont;
        label.FontSize = Typography.B31LabelFontSize;
        label.MaxLines = 1;
        label.LineBreakMode = LineBreakMode.TailTruncation;
        label.LineHeight = 1.08f;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.B31LabelFontSize);
    }

    /// <summary>
    /// The only style here with no LineHeight; its 7.5 size gives a spacing of 7.5 × 0.04 = 0.3.
    /// </summary>
    public static void ApplyStyle(this B41Label label)
    {
        label.TextColor = RalvinexColors.MetaGrey;
        label.FontFamily = Typography.B41LabelFont;
        label.FontSize = Typography.B41LabelFontSize;
        label.MaxLines = 1;
        label.LineBreakMode = LineBreakMode.TailTruncation;
        label.CharacterSpacing = Typography.CreateCharacterSpacing(Typography.B41LabelFontSize);
        // Text is drawn in capitals whatever case the bound string has.
        label.TextTransform = TextTransform.Uppercase;
    }
}
