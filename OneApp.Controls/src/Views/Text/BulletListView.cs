using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Text;

/// <summary>
/// Body text of a bulleted list (release notes, sign-up explanation), with the page's side margins.
/// </summary>
public class BulletListView : B21Label
{
    public BulletListView()
    {
        TextColor = RalvinexColors.RalvinexBlack;
        Margin = new Thickness(16, 8);
    }
}
