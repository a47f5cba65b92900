using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// Grey explanatory text under a control or section, with the page's side margins.
/// </summary>
public class DescriptionView : B21Label
{
    public DescriptionView()
    {
        TextColor = RalvinexColors.MetaGrey;
        Margin = new Thickness(16, 8);
    }
}
