/*
 * Shows a vertically scrolling list of media categories, each drawn by a cell chosen from the
 * category view model's type. The view model is the binding context, and its Categories property
 * feeds the CollectionView. The list's header is a grid that callers fill through AddTopContent
 * and push down through SetScrollViewPadding. Scrolling of the list is re-raised through the
 * Scrolled event for the host.
 */
using OneApp.Controls.ViewModels.Content;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;
using OneApp.Views.Media.Cells;

namespace OneApp.Views.Radio;

public class MediaOverviewContentView : ContentView
{
    private readonly MediaOverviewContentViewModel _viewModel;
        /// <summary>
        /// Used as the list header, so anything added here scrolls with the categories instead of
        /// staying fixed.
        /// </summary>
        private readonly Grid _topStackLayout = new ();
        private readonly CollectionView _collectionView = new ();
        
        public MediaOverviewContentView(MediaOverviewContentViewModel viewModel)
        {
            _viewModel = viewModel;
            BindingContext = viewModel;
            SetCollectionView();
        }
        
        /// <summary>
        /// Raised with this view as sender, not the inner CollectionView.
        /// </summary>
        public event EventHandler<ItemsViewScrolledEventArgs>? Scrolled;
        
        public void AddTopContent(View view)
        {
            _topStackLayout.Children.Add(view);
        }
        
        /// <summary>
        /// Only padding.Top is used: it becomes both the header's minimum height and its top
        /// padding, so with an inset of 100 the header is at least 100 tall and its added content
        /// starts 100 below the list top.
        /// </summary>
        public void SetScrollViewPadding(Thickness padding) 
        {

                _topStackLayout.MinimumHeightRequest = padding.Top;
                _topStackLayout.Padding = new Thickness(0, padding.Top, 0, 0);
        }

        private void OnCollectionViewScrolled(object? sender, ItemsViewScrolledEventArgs e)
        {
            Scrolled?.Invoke(this, e);
        }
        
        private void SetCollectionView()
        {
            // One selector instance serves the whole list, so its template cache lives as long as
            // this view.
            _collectionView.ItemTemplate = new MediaCategoryDataTemplateSelector();
            _collectionView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
            _collectionView.Header = _topStackLayout;
            
            _collectionView.SetBinding(ItemsView.ItemsSourceProperty, "Categories");
            _collectionView.Scrolled += OnCollectionViewScrolled;
            
            var grid = new Grid();
            grid.Children.Add(_collectionView);
            Content = grid;
        }
        
        private class MediaCategoryDataTemplateSelector : DataTemplateSelector
        {
            private readonly DataTemplate _brandedCardTemplate;
            private readonly DataTemplate _listDataTemplate;
            private readonly DataTemplate _flexListDataTemplate;
            private readonly DataTemplate _suggestedTracksDataTemplate;
            private readonly DataTemplate _featuredListDataTemplate;
            private readonly DataTemplate _homeMediaDataTemplate;
            private readonly DataTemplate _listOfCommandActionCellsDataTemplate;
            /// <summary>
            /// Maps each item's runtime type to its template after the first lookup, so the type
            /// tests below run once per type.
            /// </summary>
            private readonly Dictionary<Type, DataTemplate> _templateCache = new Dictionary<Type, DataTemplate>();
            
            public MediaCategoryDataTemplateSelector()
            {
                _brandedCardTemplate = new DataTemplate(typeof(MediaCategoryBrandedListCell));
                _listDataTemplate = new DataTemplate(typeof(MediaCategoryListCell));
                _flexListDataTemplate = new DataTemplate(typeof(MediaCategoryFlexListCell));
                _suggestedTracksDataTemplate = new DataTemplate(typeof(MediaCategoryTrackSuggestionsCell));
                _featuredListDataTemplate = new DataTemplate(typeof(MediaCategoryFeaturedCell));
                _homeMediaDataTemplate = new DataTemplate(typeof(MediaCategoryHomeMediaListCell));
                _listOfCommandActionCellsDataTemplate = new DataTemplate(typeof(MediaCategoryActionListCell));
            }

            protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
            {
                // A null item gets the plain list cell instead of throwing on GetType.
                if (item == null)
                    return _listDataTemplate;
                
                var type = item.GetType();
                
                
                if (_templateCache.TryGetValue(type, out var cachedTemplate))
                    return cachedTemplate;
                
                // Matching is by exact type, so a subclass of a listed view model falls to the
                // default list cell; for example, a MediaCategoryFeaturedCellViewModel gets the
                // featured cell, and later items of that type hit the cache.
                var template = type switch
                {
                    _ when type == typeof(MediaCategoryBrandedCardListCellViewModel) => _brandedCardTemplate,
                    _ when type == typeof(MediaCategoryFlexListCellViewModel) => _flexListDataTemplate,
                    _ when type == typeof(MediaCategoryListCellViewModel) => _listDataTemplate,
                    _ when type == typeof(MediaCategoryTrackSuggestionsCellViewModel) => _suggestedTracksDataTemplate,
                    _ when type == typeof(MediaCategoryFeaturedCellViewModel) => _featuredListDataTemplate,
                    _ when type == typeof(MediaCategoryHomeMediaCellViewModel) => _homeMediaDataTemplate,
                    _ when type == typeof(MediaCategoryListOfActionCellViewModel) => _listOfCommandActionCellsDataTemplate,
                    _ => _listDataTemplate
                };
                
                // Fallback results are cached too, so unknown types also skip the switch next
                // time.
                _templateCache[type] = template;
                return template;
            }
        }
}
