/*
 * Applies the shared label style and exposes the label as a level-9 semantic heading.
 */
using OneApp.Controls.Styles.Labels;

namespace OneApp.Controls.Views.Labels;

public class B22Label : LabelBase
{
    public B22Label()
    {
        LabelStyles.ApplyStyle(this);

        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level9);
    }
}
