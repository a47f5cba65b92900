/*
 * Base button restyled with an action-black background and white text.
 */
namespace OneApp.Controls.Views.Buttons;

using OneApp.Styles;

public class DarkButton : ButtonBase
{
    public DarkButton()
    {
        BackgroundColor = RalvinexColors.ActionBlack;
        TextColor = RalvinexColors.RalvinexWhite;
    }
}
