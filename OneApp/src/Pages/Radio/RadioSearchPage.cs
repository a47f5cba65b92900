using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Search;
using OneApp.PageModels.Radio;
using OneApp.Views.Media;

namespace OneApp.Pages.Radio
{
    /// <summary>
    /// Radio search screen built as a three-row grid: a search bar, an international-search switch
    /// and a results area.
    /// </summary>
    public class RadioSearchPage : BasePage
    {
        private readonly Grid _grid = new();

        public RadioSearchPage(RadioSearchPageModel viewModel) : base(viewModel)
        {
            InitUI(viewModel);
        }

        protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
        {
            base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
            // Pushes every row below the safe area and the navigation bar.
            _grid.Padding = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
        }

        private void InitUI(RadioSearchPageModel viewModel)
        {
            // The two Auto rows take only their content's height, and the Star row fills whatever
            // height is left.
            _grid.RowDefinitions =
            [
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star }
            ];

            var mediaSearchBar = new AppSearchBar();
            mediaSearchBar.AttachViewModel(viewModel.SearchBarViewModel);
            mediaSearchBar.Padding = new Thickness(SharedDimens.Spacing16, 0);
            _grid.Add(mediaSearchBar, 0, 0);

            var searchInternationalCell = new SwitchActionCell(viewModel.InternationalSearchCellVM);
            _grid.Add(searchInternationalCell, 0, 1);

            var searchResultsView = new SearchResultsView(viewModel.SearchResultsViewModel);
            _grid.Add(searchResultsView, 0, 2);

            var searchTermsView = new SearchHistoryView(viewModel.SearchHistoryViewModel);
            // History shares the results' row. Being added later, it is drawn above the results
            // wherever both are visible.
            _grid.Add(searchTermsView, 0, 2);

            Content = _grid;
        }
    }
}
