using Microsoft.Maui.Controls;

namespace OneApp.Controls.Extensions;

public static class LabelExtensions
{
    /// <summary>
    /// Turns on word wrapping with MaxLines set to 0 and returns the same label so calls can be
    /// chained.
    /// </summary>
    public static T AllowMultiLine<T>(this T label) where T : Label
    {
        label.LineBreakMode = LineBreakMode.WordWrap;
        label.MaxLines = 0;
        return label;
    }
}
