/*
 * Shows a category as a vertical stack of action cells. One item is created per entry of the view
 * model's Items through a bindable layout.
 */
using OneApp.ViewModels.Media;
using OneApp.Controls.Views.ListItems.Actions;

namespace OneApp.Views.Media.Cells;

public class MediaCategoryActionListCell : MediaCategoryCellBase
{
    /// <summary>
    /// Its item template is set in the constructor, and its items source is set later when a
    /// matching binding context arrives.
    /// </summary>
    private readonly StackLayout _stackOfActionCells;

    public MediaCategoryActionListCell()
    {
        _stackOfActionCells = new StackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.Start
        };

        Margin = new Thickness(0, 0, 0, 0);

        BindableLayout.SetItemTemplate(_stackOfActionCells, new DataTemplate(CreateViewCell));

        AddContent(_stackOfActionCells);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // A context of any other type leaves the previous items source in place.
        if (BindingContext is MediaCategoryListOfActionCellViewModel viewModel)
        {
            BindableLayout.SetItemsSource(_stackOfActionCells, viewModel.Items);
        }
    }

    /// <summary>
    /// Each item gets a new ContentView that holds a CommandActionCell. The action cell inherits
    /// the item as its binding context from the wrapper.
    /// </summary>
    private ContentView CreateViewCell()
    {
        Unfinished.Maintenance.TODO("Action cells are not content views, but grids. This requires wrappin them every time");

        return new ContentView
        {
            Content = new CommandActionCell()
        };
    }
}
