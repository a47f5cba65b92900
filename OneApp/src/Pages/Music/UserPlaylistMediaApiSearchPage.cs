using OneApp.Controls.Styles;
using OneApp.Controls.Views.Search;
using OneApp.PageModels.Music;
using OneApp.Views.Media.Cells.Selectors;

namespace OneApp.Pages.Music;

/// <summary>
/// Searches media to add to a user playlist; a search bar over the list of results.
/// </summary>
public class UserPlaylistMediaApiSearchPage : BasePage
{
    private readonly Grid _grid = new();

    public UserPlaylistMediaApiSearchPage(UserPlaylistMediaApiSearchPageViewModel model) : base(model)
    {
        _grid.RowDefinitions = [new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star }];

        var searchBar = new AppSearchBar();
        searchBar.AttachViewModel(model.SearchBarViewModel);
        searchBar.Padding = new Thickness(SharedDimens.Spacing16, 0);
        _grid.Add(searchBar, 0, 0);

        var list = new CollectionView { ItemTemplate = new MediaListItemDataTemplateSelector() };
        list.SetBinding(ItemsView.ItemsSourceProperty, nameof(model.MediaItems));
        _grid.Add(list, 0, 1);

        Content = _grid;
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        _grid.Padding = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
    }
}
