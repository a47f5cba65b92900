/*
 * Shows the page model's log entries in a scrolling list under a search bar and a segmented type
 * filter. The constructor builds all controls once in InitUI. Each OnViewLoading binds the list to
 * LogEntries and the segments two-way to ItemsSelectorFilter, and starts copying search text into
 * SearchText; OnViewUnloading stops the copying. The page itself does no filtering and only passes
 * the search text and selected segment to the page model.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels;
using OneApp.Controls.Views.Labels;
using Microsoft.Maui;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Tabbars;
using OneApp.Core.Models.FontImage;
using OneApp.Controls.Platforms.Android;
using OneApp.Styles;

namespace OneApp.Pages
{
    public class LogViewerPage : FixedArchetype
    {
        /// <summary>
        /// Same instance passed to the base constructor; the page reads FilterItems and
        /// ItemsSelectorFilter from it and writes SearchText to it.
        /// </summary>
        private readonly LogViewerPageModel _viewModel;
        private SearchBar _searchBar;
        private SegmentedControl _segmentedControl;
        private CollectionView _logEntriesList;

        public LogViewerPage(LogViewerPageModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            // Must run in the constructor, before any OnViewLoading call, because the loading and
            // unloading hooks use the controls InitUI creates.
            InitUI();
        }

        protected override void OnViewLoading()
        {
            base.OnViewLoading();
            // Bindings are set on each load; setting a binding again replaces the earlier one.
            _logEntriesList.SetBinding(ItemsView.ItemsSourceProperty, nameof(_viewModel.LogEntries));
            _segmentedControl.SetBinding(SegmentedControl.SelectedSegmentProperty, nameof(_viewModel.ItemsSelectorFilter), BindingMode.TwoWay);

            // Paired with the removal in OnViewUnloading so a handler is never added twice.
            _searchBar.TextChanged += OnSearchTextChanged;
        }

        protected override void OnViewUnloading()
        {
            base.OnViewUnloading();
            _searchBar.TextChanged -= OnSearchTextChanged;
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // Each text change goes to the page model at once, untrimmed and without delay.
            _viewModel.SearchText = e.NewTextValue;
        }

        private void InitUI()
        {
            var container = new StackLayout();

            _searchBar = CreateSearchBar();
            _segmentedControl = CreateLogTypeFilterControl();

            // MeasureAllItems measures each entry on its own, so wrapped multi-line entries get
            // their own heights.
            _logEntriesList = new CollectionView
            {
                ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems,
                HorizontalScrollBarVisibility = Microsoft.Maui.ScrollBarVisibility.Never,
                ItemTemplate = new DataTemplate(() =>
                {
                    var label = new B11Label
                    {
                        Padding = new Thickness(SharedDimens.Spacing16, SharedDimens.Spacing8),
                        Margin = new Thickness(SharedDimens.Spacing36, SharedDimens.Spacing32),
                        LineBreakMode = LineBreakMode.WordWrap,
                        MaxLines = 0,
                        VerticalOptions = LayoutOptions.Start
                    };
                    // Each item is bound as a whole, so items are shown through their string form.
                    label.SetBinding(Label.TextProperty, ".");
                    return label;
                })
            };

            container.Children.Add(_searchBar);
            container.Children.Add(_segmentedControl);

            // The Auto row takes the height of the search bar and filter, and the Star row gives
            // the list the rest, so the list scrolls inside the page.
            var containerGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition{Height = GridLength.Auto},
                    new RowDefinition{Height = GridLength.Star}
                }
            };

            containerGrid.Add(container, 0, 0);
            containerGrid.Add(_logEntriesList, 0, 1);
            Container = containerGrid;
        }

        private SearchBar CreateSearchBar()
        {
            return new SearchBar();
        }

        private SegmentedControl CreateLogTypeFilterControl()
        {
            var control = new SegmentedControl();
            // FilterItems is read only once, while the page is built, so later changes to that
            // list do not add or remove segments.
            foreach (var item in _viewModel.FilterItems)
            {
                // Segment labels come from ToString of each filter item, in list order; the
                // selected index binds to ItemsSelectorFilter.
                control.AddSegment(item.ToString(), null);
            }
                
            // Set before the two-way binding is applied in OnViewLoading.
            control.SelectedSegment = _viewModel.ItemsSelectorFilter;
            control.Margin = new Thickness(0, SharedDimens.Spacing16, 0, SharedDimens.Spacing16);

            return control;
        }
    }
}
