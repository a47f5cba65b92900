using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Media;

/// <summary>
/// Initials placeholder for grid items, its letters sized to a third of the item.
/// </summary>
public class InitialsGridView : InitialsView
{
    public InitialsGridView(double size) : base(size)
    {
    }

    protected override LabelBase CreateLabel(double size)
    {
        var label = new H1Label { TextColor = RalvinexColors.MetaGrey };
        if (size > 0)
        {
            label.FontSize = size / 3;
        }

        return label;
    }
}
