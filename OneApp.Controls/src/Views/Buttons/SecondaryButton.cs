/*
 * A ButtonBase with an ActionGrey background and RalvinexBlack text, shared by the secondary
 * variants.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Styles;

namespace OneApp.Controls.Views.Buttons;

public class SecondaryButton : ButtonBase
{
    public SecondaryButton()
    {
        BackgroundColor = RalvinexColors.ActionGrey;
        TextColor = RalvinexColors.RalvinexBlack;
    }
}
