/*
 * Lays out view-model items as chips in rows stacked vertically inside a horizontal scroll view.
 * When the binding context becomes a flex layout view model, its items are split into rows. Each
 * row becomes a bindable horizontal stack that renders its items with the item view template. Each
 * rebind clears and rebuilds all rows.
 */
namespace OneApp.Controls.Views.Common;

using System.Linq;
using Helpers;
using ViewModels.Common;

/// <summary>
/// Base flex layout container.
/// </summary>
public class AppFlexlayout : ContentView
{
    private const int RowLengthWhenToSplit = 12;
    private readonly VerticalStackLayout _rowStackLayout;

    public AppFlexlayout()
    {
        ScrollView scrollView = new()
        {
            Orientation = ScrollOrientation.Horizontal,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
        };
        Content = scrollView;

        _rowStackLayout = new VerticalStackLayout
        {
            Margin = new Thickness(16, 0),
        };
        scrollView.Content = _rowStackLayout;

        ControlBaseBinder.SetupControlBaseBindings(this);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // A binding context of any other type leaves the existing rows untouched.
        if (BindingContext is AppFlexLayoutViewModel viewModel)
        {
            ApplyItems(viewModel.Items);
        }
    }

    private void ApplyItems(List<FlexItemViewModel> items)
    {
        _rowStackLayout.Children.Clear();
        _rowStackLayout.Spacing = 6;

        // One row per started dozen items. 11 items give 1 row, 12 give 2, 25 give 3, and 0 items
        // still give one empty row.
        var rows = 1 + (items.Count / RowLengthWhenToSplit);
        List<FlexRow> flexRows = new();
        for (int i = 0; i < rows; i++)
        {
            flexRows.Add(new FlexRow());
        }

        foreach (var item in items)
        {
            // Each item goes to the row whose CharacterCount is currently smallest. OrderBy is
            // stable, so ties go to the earliest row.
            flexRows.OrderBy(x => x.CharacterCount).FirstOrDefault()?.Add(item);
        }

        foreach (var flexRow in flexRows)
        {
            var row = new HorizontalStackLayout
            {
                Spacing = 6,
            };

            _rowStackLayout.Children.Add(row);

            BindableLayout.SetItemTemplate(
                row,
                new DataTemplate(typeof(AppFlexItemView)));

            BindableLayout.SetItemsSource(
                row, flexRow);
        }
    }
}
