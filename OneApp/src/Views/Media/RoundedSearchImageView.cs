using OneApp.Controls.Views.General;
using OneApp.Core.Models.FontImage;
using OneApp.Styles;

namespace OneApp.Views.Media;

/// <summary>
/// A grey circle with the search glyph, shown above empty search history and empty results.
/// </summary>
public class RoundedSearchImageView : ContentView
{
    private const int CircleSize = 80;

    public RoundedSearchImageView()
    {
        HorizontalOptions = LayoutOptions.Center;

        Content = new Border
        {
            BackgroundColor = RalvinexColors.HighlightGrey,
            StrokeThickness = 0,
            StrokeShape = new Microsoft.Maui.Controls.Shapes.Ellipse(),
            HeightRequest = CircleSize,
            WidthRequest = CircleSize,
            Content = new FontImageView
            {
                FontImage = FontImageEnum.Search,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = RalvinexColors.RalvinexBlack,
            }
        };
    }
}
