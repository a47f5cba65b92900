/*
 * Shows track suggestions as a vertical list of media list rows under the category header. Items
 * are assigned in code whenever a suggestions view model becomes the binding context.
 */
using OneApp.ViewModels.Media;
using OneApp.Controls.Styles;

namespace OneApp.Views.Media.Cells;

public class MediaCategoryTrackSuggestionsCell : MediaCategoryCellBase
{
    private readonly CollectionView _stackOfSuggestions;

    public MediaCategoryTrackSuggestionsCell()
    {
        // With the default vertical layout and MeasureFirstItem, every row takes the first row's
        // measured height.
        _stackOfSuggestions = new CollectionView
        {
            VerticalOptions = LayoutOptions.Start,
            ItemTemplate = new DataTemplate(typeof(MediaListItemCellBase)),
            ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
            Margin = new Thickness(0, 0, 0, SharedDimens.Spacing20)
        };

        AddContent(_stackOfSuggestions);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext is MediaCategoryTrackSuggestionsCellViewModel viewModel)
        {
            // Assigned rather than bound, so the list keeps the collection instance that Items
            // held when the context changed.
            _stackOfSuggestions.ItemsSource = viewModel.Items;
        }
    }
}
