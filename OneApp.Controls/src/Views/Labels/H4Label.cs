/*
 * Applies the shared label style and exposes the label as a level-4 semantic heading.
 */
using OneApp.Controls.Styles.Labels;

namespace OneApp.Controls.Views.Labels;

public class H4Label : LabelBase
{
    public H4Label()
    {
        LabelStyles.ApplyStyle(this);

        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level4);
    }
}
