using OneApp.PageModels.Music;
using OneApp.Views.Media.Cells.Selectors;

namespace OneApp.Pages.Music;

/// <summary>
/// Playlists of the user's collection, shown as a list.
/// </summary>
public class MediaMyCollectionPlaylistsSeeMorePage : BasePage
{
    private readonly Grid _grid = new();

    public MediaMyCollectionPlaylistsSeeMorePage(MediaMyCollectionPlaylistsSeeMorePageViewModel model) : base(model)
    {
        _grid.RowDefinitions = [new RowDefinition { Height = GridLength.Star }];

        var list = new CollectionView { ItemTemplate = new MediaListItemDataTemplateSelector() };
        list.SetBinding(ItemsView.ItemsSourceProperty, nameof(model.MediaItems));
        _grid.Add(list, 0, 0);

        Content = _grid;
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        _grid.Padding = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
    }
}
