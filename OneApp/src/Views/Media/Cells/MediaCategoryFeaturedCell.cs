/*
 * Shows featured items as a 280 dp horizontal list that snaps each item to the centre, with no
 * header. Empty 16 dp header and footer views act as leading and trailing padding.
 */
using CommunityToolkit.Maui.Markup;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Custom;
using OneApp.Views.Media.Templates;

namespace OneApp.Views.Media.Cells;

public class MediaCategoryFeaturedCell : MediaCategoryCellBase
{
    private const int BottomSpacing = 40;
    private const int ConstantHeight = 280;

    /// <summary>
    /// Initialised where it is declared, so it already exists when the constructor body sets it up.
    /// </summary>
    private readonly AppCollectionView _collectionView = new(false);

    public MediaCategoryFeaturedCell()
    {
        SetHeaderAndFooterToActAsCollectionViewPadding();

        _collectionView.HeightRequest = ConstantHeight;
        _collectionView.ItemTemplate = new DataTemplate(typeof(FeaturedGridItemView));
        _collectionView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
        _collectionView.SelectionMode = SelectionMode.None;
        _collectionView.Margin = new Thickness(0, 0, 0, SharedDimens.Spacing20);

        // Mandatory centre snapping makes scrolling always come to rest with one item centred.
        _collectionView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal)
        {
            SnapPointsAlignment = SnapPointsAlignment.Center,
            SnapPointsType = SnapPointsType.Mandatory
        };

        _collectionView.Bind(ItemsView.ItemsSourceProperty, nameof(MediaCategoryFeaturedCellViewModel.Items));

        AddContent(_collectionView);
    }

    /// <summary>
    /// Read by the base constructor, which then omits the header view.
    /// </summary>
    public override bool CategoryWithHeader => false;

    private void SetHeaderAndFooterToActAsCollectionViewPadding()
    {
        // In a horizontal list these sit before the first and after the last item, so they give 16
        // dp of scrollable inset at each end.
        _collectionView.Header = new ContentView { WidthRequest = 16 };
        _collectionView.Footer = new ContentView { WidthRequest = 16 };
    }
}
