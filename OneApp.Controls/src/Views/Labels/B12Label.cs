/*
 * Applies the shared label style and exposes the label as a level-8 semantic heading.
 */
using OneApp.Controls.Styles.Labels;

namespace OneApp.Controls.Views.Labels;

public class B12Label : LabelBase
{
    public B12Label()
    {
        LabelStyles.ApplyStyle(this);

        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level8);
    }
}
