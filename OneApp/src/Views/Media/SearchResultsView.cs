/*
 * Displays search results in a list that asks for more items as the user nears its end, or a
 * no-results message instead. Both views sit in one grid cell; the list's visibility follows
 * HasResults and the message's follows ShowEmptyResultsMessage, which are two separate view model
 * flags.
 */
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.Media;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace OneApp.Views.Media;

public class SearchResultsView : ContentView
{
    public SearchResultsView(SearchResultsViewModel viewModel)
    {
        BindingContext = viewModel;
        InitUI();
    }

    private void InitUI()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);
        
        var grid = new Grid();
        
        var collectionView = CreateCollectionView();
        grid.Children.Add(collectionView);

        var noResultsView = CreateNoResultsView();
        grid.Children.Add(noResultsView);
        
        Content = grid;
    }

    private View CreateCollectionView()
    {
        // The selector picks a cell template for each item, so items need not all share one
        // layout.
        var mediaListItemSelector = new Cells.Selectors.MediaListItemDataTemplateSelector();
        
        var collectionView = new CollectionView
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            ItemTemplate = mediaListItemSelector
        };
        collectionView.SetBinding(IsVisibleProperty, nameof(SearchResultsViewModel.HasResults));
        collectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(SearchResultsViewModel.Items));
        collectionView.SetBinding(ItemsView.RemainingItemsThresholdReachedCommandProperty , nameof(SearchResultsViewModel.RemainingItemTresholdReachedCommand)); 
        // When only 3 items remain unseen below the visible ones, the list runs the bound
        // RemainingItemTresholdReachedCommand; with 20 items loaded, that happens once the 17th is
        // in view.
        collectionView.RemainingItemsThreshold = 3;
        return collectionView;
    }
    
    private View CreateNoResultsView()
    {
        var emptyResultsStackLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Padding = 16,
            Margin = 16
        };
        // Only the heading is fixed text; the explanation below it is bound to NoResultsText.
        var firstLabel = new H3Label { Text = Strings.FeatureResources.RadioSearchLabelNoResults, HorizontalTextAlignment = TextAlignment.Center };
        var secondLabel = new B11Label
        {
            MaxLines = 0,
            HorizontalTextAlignment = TextAlignment.Center
        };
        secondLabel.SetBinding(Label.TextProperty, nameof(SearchResultsViewModel.NoResultsText));

        emptyResultsStackLayout.Children.Add(new RoundedSearchImageView());
        emptyResultsStackLayout.Children.Add(firstLabel);
        emptyResultsStackLayout.Children.Add(secondLabel);
        emptyResultsStackLayout.SetBinding(IsVisibleProperty, nameof(SearchResultsViewModel.ShowEmptyResultsMessage));
        return emptyResultsStackLayout;
    }
}
