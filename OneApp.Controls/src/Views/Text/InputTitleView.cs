using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// Grey heading shown above a form input or a group of settings.
/// </summary>
public class InputTitleView : H4Label
{
    public InputTitleView()
    {
        TextColor = RalvinexColors.MetaGrey;
        Margin = new Thickness(16, 16, 16, 4);
    }
}
