using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Common;

/// <summary>
/// Row of a warning icon and its text. Callers choose the icon through Image.LocalImage and bind
/// the text to Label.
/// </summary>
public class WarningView : ContentView
{
    public CustomImage Image { get; } = new()
    {
        WidthRequest = 24,
        HeightRequest = 24,
        VerticalOptions = LayoutOptions.Start,
    };

    public Label Label { get; } = new B22Label
    {
        TextColor = RalvinexColors.RalvinexBlack,
        VerticalOptions = LayoutOptions.Center,
        LineBreakMode = LineBreakMode.WordWrap,
        MaxLines = 0,
    };

    public WarningView()
    {
        var grid = new Grid
        {
            ColumnSpacing = 8,
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
                new ColumnDefinition { Width = GridLength.Star },
            },
        };
        grid.Add(Image, 0, 0);
        grid.Add(Label, 1, 0);
        Content = grid;
    }
}
