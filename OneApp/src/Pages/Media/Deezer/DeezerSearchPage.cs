using OneApp.Controls.Styles;
using OneApp.Controls.Views.Search;
using OneApp.PageModels.Media.Deezer;
using OneApp.Views.Media;

namespace OneApp.Pages.Media.Deezer;

/// <summary>
/// Searches Deezer: a search bar, then the results, with the search history over them.
/// </summary>
public class DeezerSearchPage : BasePage
{
    private readonly Grid _grid = new();

    public DeezerSearchPage(DeezerSearchPageModel model) : base(model)
    {
        _grid.RowDefinitions = [new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Star }];

        var searchBar = new AppSearchBar();
        searchBar.AttachViewModel(model.SearchBarViewModel);
        searchBar.Padding = new Thickness(SharedDimens.Spacing16, 0);
        _grid.Add(searchBar, 0, 0);

        _grid.Add(new SearchResultsView(model.SearchResultsViewModel), 0, 1);
        _grid.Add(new SearchHistoryView(model.SearchHistoryViewModel), 0, 1);

        Content = _grid;
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        _grid.Padding = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
    }
}
