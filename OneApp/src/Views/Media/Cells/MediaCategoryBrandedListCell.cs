/*
 * Shows a category as a horizontally scrolling list of branded cards without the shared header.
 * The list height is worked out once, when the cell is built, from the display size in dp. Phones
 * base it on width. Tablets base it on the shorter screen side, so the size is the same in either
 * orientation.
 */
using CommunityToolkit.Maui.Markup;
using OneApp.Views.Media.Templates;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Helpers;
using OneApp.Styles;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Views.Media.Cells;

public class MediaCategoryBrandedListCell : MediaCategoryCellBase
{
    private readonly AppCollectionView _collectionView;

    public MediaCategoryBrandedListCell()
    {
        // For example, if Spacing16 is 16 this is 32, and a 400 dp wide phone gets 400 − 2 × 32 =
        // 336 dp.
        var leftSpacingWithMarginBetweenCells = SharedDimens.Spacing16 * 2;
        //Tablets. Subtract left padding and between by 2 from each side
        Size screenResolution = MainDisplayHelper.GetDisplaySizeInDp();
        double sizeOfCell;

        if (Microsoft.Maui.Devices.DeviceInfo.Idiom == DeviceIdiom.Tablet)
        {
            // With the shorter side used, a 800 × 1280 tablet gets 800 − 64 = 736 dp whichever way
            // it is held, again taking Spacing16 as 16.
            sizeOfCell = Math.Min(screenResolution.Width, screenResolution.Height) - (leftSpacingWithMarginBetweenCells * 2);
        }
        else
        {
            sizeOfCell = screenResolution.Width - (leftSpacingWithMarginBetweenCells * 2);
        }

        // The height is fixed at construction, so a later change in display size does not resize
        // the list.
        _collectionView = new AppCollectionView(false)
        {
            HeightRequest = sizeOfCell,
            ItemTemplate = new DataTemplate(() => new MediaCategoryBrandedCardTemplate()),
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            SelectionMode = SelectionMode.None,
            Margin = new Thickness(SharedDimens.Spacing16, 0, SharedDimens.Spacing16, SharedDimens.Spacing20),
            BackgroundColor = RalvinexColors.Transparent,
            ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
            {
                ItemSpacing = SharedDimens.Spacing8,
            }
        };

        _collectionView.Bind(ItemsView.ItemsSourceProperty, nameof(MediaCategoryBrandedCardListCellViewModel.Items));

        AddContent(_collectionView);
    }

    /// <summary>
    /// Read by the base constructor, which then skips adding a header to this cell.
    /// </summary>
    public override bool CategoryWithHeader => false;
}
