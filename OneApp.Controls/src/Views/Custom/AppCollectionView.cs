namespace OneApp.Controls.Views.Custom;

/// <summary>
/// The app's collection view: either the root list of a page or sheet, or a list nested in one of
/// its cells (a horizontal row of cards).
/// </summary>
public class AppCollectionView : CollectionView
{
    public AppCollectionView(bool isRoot)
    {
        IsRoot = isRoot;
    }

    public bool IsRoot { get; }
}
