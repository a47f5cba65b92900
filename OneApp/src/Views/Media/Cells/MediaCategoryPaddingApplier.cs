namespace OneApp.Views.Media.Cells;

/// <summary>
/// Gives a horizontal collection view start and end padding by setting an empty header and footer
/// of the given width, so the first and last items are inset while the list still scrolls to the
/// screen edges.
/// </summary>
public static class MediaCategoryPaddingApplier
{
    public static void SetHeaderAndFooterToActAsCollectionViewPadding(CollectionView collectionView, double padding)
    {
        collectionView.Header = new ContentView { WidthRequest = padding };
        collectionView.Footer = new ContentView { WidthRequest = padding };
    }
}
