/*
 * A text-only small button with a transparent background and MetaGrey text. It is centered and 32
 * tall, with font size 13 and horizontal padding 24.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Styles;

namespace OneApp.Controls.Views.Buttons;

public class SmallLabelButton : ButtonBase
{
    public SmallLabelButton()
    {
        Background = RalvinexColors.Transparent;
        TextColor = RalvinexColors.MetaGrey;
        HorizontalOptions = LayoutOptions.Center;
        FontSize = 13;
        HeightRequest = 32;
        Padding = new Thickness(24, 0);
    }
}
