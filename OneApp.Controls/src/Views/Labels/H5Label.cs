/*
 * Applies the shared label style and exposes the label as a level-5 semantic heading.
 */
using OneApp.Controls.Styles.Labels;

namespace OneApp.Controls.Views.Labels;

public class H5Label : LabelBase
{
    public H5Label()
    {
        LabelStyles.ApplyStyle(this);

        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level5);
    }
}
