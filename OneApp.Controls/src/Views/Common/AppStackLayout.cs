namespace OneApp.Controls.Views.Common;

/// <summary>
/// Stack Layout with app concrete implementations as default.
/// </summary>
public class AppStackLayout : StackLayout
{
    public AppStackLayout(StackOrientation orientation = StackOrientation.Vertical)
    {
        // Zero spacing replaces the StackLayout default, so gaps come only from children's
        // margins.
        Spacing = 0;
        Orientation = orientation;

        if (orientation == StackOrientation.Horizontal)
        {
            HorizontalOptions = LayoutOptions.Fill;
        }
    }
}
