/*
 * A compact DestructiveButton that is 32 tall, with font size 13 and horizontal padding 24,
 * centered and expanding horizontally.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace OneApp.Controls.Views.Buttons;

public class SmallDestructiveButton : DestructiveButton
{
    public SmallDestructiveButton()
    {
        HorizontalOptions = LayoutOptions.CenterAndExpand;
        FontSize = 13;
        HeightRequest = 32;
        Padding = new Thickness(24, 0);
    }
}
