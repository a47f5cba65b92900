/*
 * Shows a small circular marker: an 8 by 8 yellow ellipse, vertically centred, that is the view's
 * only content.
 */
using OneApp.Styles;
using Microsoft.Maui.Controls.Shapes;

namespace OneApp.Controls.Views.Notification;

public class NotificationDot : ContentView
{
    public NotificationDot()
    {
        Content = new Ellipse()
        {
            Fill = RalvinexColors.RalvinexYellow,
            HeightRequest = 8,
            WidthRequest = 8,
            VerticalOptions = LayoutOptions.Center,
        };
    }
}
