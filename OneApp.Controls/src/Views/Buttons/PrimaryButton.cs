/*
 * A ButtonBase with an RalvinexBlack background and RalvinexWhite text, which SmallPrimaryButton
 * inherits.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Styles;

namespace OneApp.Controls.Views.Buttons;

public class PrimaryButton : ButtonBase
{
    public PrimaryButton()
    {
        BackgroundColor = RalvinexColors.RalvinexBlack;
        TextColor = RalvinexColors.RalvinexWhite;
    }
}
