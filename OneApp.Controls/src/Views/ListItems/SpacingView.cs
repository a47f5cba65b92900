/*
 * A blank view 16 units tall, pinned to the start, for vertical spacing.
 */
namespace OneApp.Controls.Views.ListItems;

public class SpacingView : ContentView
{
    public SpacingView()
    {
        VerticalOptions = LayoutOptions.Start;
        HeightRequest = 16;
    }
}
