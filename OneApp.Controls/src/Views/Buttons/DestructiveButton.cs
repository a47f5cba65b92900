/*
 * Base button restyled with a warning-red background and white text.
 */
namespace OneApp.Controls.Views.Buttons;

using OneApp.Styles;

public class DestructiveButton : ButtonBase
{
    public DestructiveButton()
    {
        BackgroundColor = RalvinexColors.WarningRed;
        TextColor = RalvinexColors.RalvinexWhite;
    }
}
