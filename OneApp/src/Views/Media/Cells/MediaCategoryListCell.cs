/*
 * Shows a category header followed by a horizontal list of inner collection items, 221 dp high.
 * The list takes its items from the context's Items, with Spacing16 between items and as header
 * and footer padding.
 */
using CommunityToolkit.Maui.Markup;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;

namespace OneApp.Views.Media.Cells;

public class MediaCategoryListCell : MediaCategoryCellBase
{
    private readonly AppCollectionView _collectionView = new(false);

    public MediaCategoryListCell()
    {
        // Runs before the list's other settings. The header and footer act as start and end
        // insets.
        MediaCategoryPaddingApplier.SetHeaderAndFooterToActAsCollectionViewPadding(_collectionView, SharedDimens.Spacing16);

        _collectionView.HeightRequest = 221; // total height of one category cell is 281dp
        _collectionView.ItemTemplate = new DataTemplate(typeof(MediaInnerCollectionGridItemCell));
        _collectionView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
        _collectionView.SelectionMode = SelectionMode.None;

        _collectionView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
        {
            ItemSpacing = SharedDimens.Spacing16,
        };

        // Bound by name, so the list follows the Items property on whatever context the cell gets.
        _collectionView.Bind(ItemsView.ItemsSourceProperty, nameof(MediaCategoryListCellViewModel.Items));

        AddContent(_collectionView);
    }
}
