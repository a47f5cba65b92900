/*
 * Applies the shared label style and exposes the label as a level-9 heading.
 */
namespace OneApp.Controls.Views.Labels;

public class B21Label : LabelBase
{
    public B21Label()
    {
        Styles.Labels.LabelStyles.ApplyStyle(this);

        SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level9);
    }
}
