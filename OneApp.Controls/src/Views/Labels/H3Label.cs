/*
 * Applies the shared label style and exposes the label as a level-3 semantic heading.
 */
using OneApp.Controls.Styles.Labels;

namespace OneApp.Controls.Views.Labels;

public class H3Label : LabelBase
{
    public H3Label()
    {
        LabelStyles.ApplyStyle(this);

        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level3);
    }
}
