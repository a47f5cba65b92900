/*
 * Label that applies the shared label style and announces itself as a level-six heading.
 */
using OneApp.Controls.Styles.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Labels;

public class B11Label : LabelBase
{
  public B11Label()
  {
    LabelStyles.ApplyStyle(this);

    SemanticProperties.SetHeadingLevel(this, SemanticHeadingLevel.Level6);
  }
}
