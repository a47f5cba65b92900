using OneApp.Styles;

namespace OneApp.Controls.Views.Sliders;

/// <summary>
/// Settings slider: title and value on one row, and under them a grey track filled in black from
/// the minimum up to the value.
/// </summary>
public class SettingSlider : BaseSlider
{
    private readonly BoxView _trackView = new() { Color = RalvinexColors.HighlightGrey, HeightRequest = 4, VerticalOptions = LayoutOptions.Center };
    private readonly BoxView _fillView = new() { Color = RalvinexColors.RalvinexBlack, HeightRequest = 4, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Start };

    protected override void SetupLayout()
    {
        base.SetupLayout();

        Grid.RowDefinitions = new()
        {
            new RowDefinition(32),
            new RowDefinition(32)
        };
        Grid.ColumnDefinitions = new()
        {
            new ColumnDefinition(GridLength.Star),
            new ColumnDefinition(GridLength.Auto)
        };

        Grid.Add(TitleView, 0, 0);
        Grid.Add(ValueView, 1, 0);
        Grid.AddWithSpan(_trackView, row: 1, column: 0, columnSpan: 2);
        Grid.AddWithSpan(_fillView, row: 1, column: 0, columnSpan: 2);
    }

    protected override void SetWidth()
    {
        base.SetWidth();
        _fillView.WidthRequest = WidthPrValue * (Value - MinValue);
    }
}
