/*
 * Applies the shared label style and exposes the label as a level-1 semantic heading.
 */
using OneApp.Controls.Styles.Labels;

namespace OneApp.Controls.Views.Labels;

public class H1Label : LabelBase
{
    public H1Label()
    {
        LabelStyles.ApplyStyle(this);

        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level1);
    }
}
