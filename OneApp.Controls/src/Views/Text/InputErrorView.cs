using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// Error text shown under a form input; it wraps over as many lines as it needs.
/// </summary>
public class InputErrorView : B21Label
{
    public InputErrorView()
    {
        TextColor = RalvinexColors.ErrorTextColor;
        Margin = new Thickness(16, 4, 16, 0);
        MaxLines = 0;
        LineBreakMode = LineBreakMode.WordWrap;
    }
}
