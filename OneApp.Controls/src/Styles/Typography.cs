/*
 * Central source of font family names, font sizes and character spacing for the label styles. A
 * font name is formed by appending a FontType name to the family prefix. Sizes pass through
 * CreateFontSize unchanged, and spacing is a fixed fraction of the size.
 */
namespace OneApp.Controls.Styles
{
    public class Typography
    {
        /// <summary>
        /// The fraction of the font size used as character spacing; the large variant uses 0.06.
        /// </summary>
        public static readonly float LetterSpacing = 0.04f;
        public static readonly float LetterSpacingLarge = 0.06f;
        /// <summary>
        /// The trailing dash is part of the name: appending a FontType gives names such as
        /// RalvinexSupreme-Bold.
        /// </summary>
        private const string FontFamilyName = "RalvinexSupreme-";

        /// <summary>
        /// Each size passes through CreateFontSize, which returns the float widened to double, so
        /// 13.5f gives 13.5.
        /// </summary>
        public static double H1LabelFontSize => CreateFontSize(50);
        public static double H2LabelFontSize => CreateFontSize(32);
        public static double H3LabelFontSize => CreateFontSize(18);
        public static double H4LabelFontSize => CreateFontSize(16);
        public static double H5LabelFontSize => CreateFontSize(13.5f);
        public static double B11FontSize => CreateFontSize(15);
        public static double B12FontSize => CreateFontSize(15);
        public static double B21LabelFontSize => CreateFontSize(13);
        public static double B22LabelFontSize => CreateFontSize(13);
        public static double B31LabelFontSize => CreateFontSize(15);
        public static double B41LabelFontSize => CreateFontSize(7.5f);

        public static string H1LabelFont => CreateFont(FontType.Bold);
        public static string H2LabelFont => CreateFont(FontType.Bold);
        public static string H3LabelFont => CreateFont(FontType.Bold);
        public static string H4LabelFont => CreateFont(FontType.Bold);
        public static string H5LabelFont => CreateFont(FontType.Bold);
        public static string B11Font => CreateFont(FontType.Regular);
        public static string B12Font => CreateFont(FontType.Bold);
        public static string B21LabelFont => CreateFont(FontType.Regular);
        public static string B21MetaFont => CreateFont(FontType.Regular);
        public static string B22LabelFont => CreateFont(FontType.Bold);
        public static string B22MetaHighlight => CreateFont(FontType.Bold);
        public static string B31LabelFont => CreateFont(FontType.Regular);
        public static string B41LabelFont => CreateFont(FontType.Bold);

        /// <summary>
        /// Converting the enum to a string gives the member name, so the default Medium yields the
        /// prefix followed by Medium.
        /// </summary>
        public static string CreateFont(FontType fontType = FontType.Medium) =>
            FontFamilyName + fontType;

        public static double CreateFontSize(float fontSize) => fontSize;

        /// <summary>
        /// For example, a size of 15 gives 15 × 0.04 = 0.6, or 0.9 with large set.
        /// </summary>
        public static double CreateCharacterSpacing(double fontSize, bool large = false) =>
            fontSize * (large ? LetterSpacingLarge : LetterSpacing);

        /// <summary>
        /// Returns exactly the same string as CreateFont for the same FontType.
        /// </summary>
        public static string GetFontPath(FontType fontType = FontType.Medium)
        {
            return FontFamilyName + fontType;
        }
    }
}
