/*
 * Lays out a swipeable cell with an equalizer icon. A fixed 60-wide first column holds a centred
 * 40 by 40 icon bound to the context's Equalizer value, and the cell text spans both columns.
 */
using OneApp.Controls.Views.Images;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.SelectableCells;

public class SelectableEqualizerCell : SwipeableCell
{
    private EqualizerIcon _icon = new();

    public SelectableEqualizerCell()
    {
        HeightRequest = 64;
        SetupGrid();
    }

    private void SetupGrid()
    {
        Grid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition
            {
                Width = 60,
            },
            new ColumnDefinition
            {
                Width = GridLength.Star
            },
        };
        Grid.SetColumnSpan((BindableObject)CellText, 2);

        // InputTransparent lets taps on the icon reach the cell beneath it.
        _icon = new EqualizerIcon()
        {
            WidthRequest = 40,
            HeightRequest = 40,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            InputTransparent = true,
        };
        _icon.SetBinding(EqualizerIcon.EqualizerProperty, "Equalizer", BindingMode.Default);
        Grid.Add(_icon, 0, 0);
    }
}
