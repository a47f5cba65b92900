/*
 * Shows a horizontal list of home media items under the category header, with a label stacked over
 * it in the same grid cell. The label is added second, so it is drawn over the list and fills it
 * with a white background. Its text and other bindings resolve against NotReachableLabelVM.
 */
using CommunityToolkit.Maui.Markup;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Controls.Styles;
using OneApp.Styles;

namespace OneApp.Views.Media.Cells;

public class MediaCategoryHomeMediaListCell : MediaCategoryCellBase
{
    public MediaCategoryHomeMediaListCell()
    {
        // Both children go into the single default cell, so they overlap.
        Grid grid = new();

        View collectionView = CreateCollectionView();
        grid.Children.Add(collectionView);

        View overlay = CreateNotReachableOverlay();
        grid.Children.Add(overlay);

        AddContent(grid);
    }

    private View CreateCollectionView()
    {
        // MeasureFirstItem sizes every item from the first one, so all items are expected to be
        // the same size.
        CollectionView content = new()
        {
            HeightRequest = 221, // total height of one category cell is 281dp
            ItemTemplate = new DataTemplate(typeof(MediaHomeMediaGridItemViewCell)),
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            SelectionMode = SelectionMode.None,
            ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
            {
                ItemSpacing = SharedDimens.Spacing8,
            }
        };

        // Header and footer of Spacing16 give the list its start and end padding inside the scroll
        // area.
        MediaCategoryPaddingApplier.SetHeaderAndFooterToActAsCollectionViewPadding(content, SharedDimens.Spacing16);

        content.Bind(ItemsView.ItemsSourceProperty, nameof(MediaCategoryHomeMediaCellViewModel.Items));

        return content;
    }

    private View CreateNotReachableOverlay()
    {
        // Fill on both axes with centred text makes the label cover the whole list area.
        B22Label notReachableOverlay = new()
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            BackgroundColor = RalvinexColors.White,
            Padding = new Thickness(SharedDimens.Spacing16),
        };

        notReachableOverlay.SetupBindings();
        notReachableOverlay.Bind(BindingContextProperty, nameof(MediaCategoryHomeMediaCellViewModel.NotReachableLabelVM));

        return notReachableOverlay;
    }
}
