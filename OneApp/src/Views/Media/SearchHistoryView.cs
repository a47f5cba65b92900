/*
 * Shows a list of past search terms with a clear-history button beneath it, or an empty-state
 * message when there are none. The constructor stores the view model before building the UI,
 * because the clear button and every item cell read their commands straight from that field. The
 * empty view and the list share one grid cell, and HasItems makes exactly one of them visible: the
 * list and the button when true, the empty view when false. Tapping a row hands that row's item to
 * the view model's tap command.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.ViewModels.Media;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace OneApp.Views.Media;

public class SearchHistoryView : ContentView
{
    private readonly SearchHistoryViewModel _viewModel;
    
    public SearchHistoryView(SearchHistoryViewModel viewModel)
    {
        BindingContext = viewModel;
        _viewModel = viewModel;
        ControlBaseBinder.SetupControlBaseBindings(this);
        InitUI();
    }

    private void InitUI()
    {
        // Row 0 takes all remaining height for either the list or the empty view, and row 1 sizes
        // to the clear button, so the button stays pinned below them.
        var grid = new Grid
        {
            RowDefinitions =
            [
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto },
            ]
        };
        
        var emptyHistoryStackLayout = CreateEmptyHistoryView();
        grid.Add(emptyHistoryStackLayout, 0, 0);
        
        var searchHistoryListView = CreateSearchHistoryListView();
        // Added after the empty view in the same cell, so it is drawn on top of it.
        grid.Add(searchHistoryListView, 0, 0);
        
        var clearHistoryView = CreateClearHistoryView();
        grid.Add(clearHistoryView, 0, 1);
        
        Content = grid;
    }

    private View CreateClearHistoryView()
    {
        // The command is assigned once from the stored view model, not bound, so replacing
        // ClearHistoryCommand on the view model later leaves the button with the old command.
        var clearHistoryButton = new SmallLabelButton
        {
            Text = Strings.FeatureResources.SearchHistoryClearHisoryTitle,
            Command = _viewModel.ClearHistoryCommand,
            Margin = new Thickness(16)
        };
        clearHistoryButton.SetBinding(IsVisibleProperty, nameof(SearchHistoryViewModel.HasItems));
        return clearHistoryButton;        
    }

    private StackLayout CreateEmptyHistoryView()
    {
        var stackLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.Center, 
            HorizontalOptions = LayoutOptions.Center
        };
        stackLayout.SetBinding(IsVisibleProperty, nameof(SearchHistoryViewModel.HasItems),
            converter: new InvertedBoolConverter());
        
        stackLayout.Children.Add(new RoundedSearchImageView());
     
        var descriptionLabel = new B11Label
        {
            MaxLines = 0,
            HorizontalTextAlignment = TextAlignment.Center
        };
        // Bound rather than fixed, so the message follows any change to DescriptionLabelText.
        descriptionLabel.SetBinding(Label.TextProperty, nameof(SearchHistoryViewModel.DescriptionLabelText));
        stackLayout.Children.Add(descriptionLabel);
        
        return stackLayout;
    }

    private View CreateSearchHistoryListView()
    {
        // The DataTemplate calls CreateHistoryItemCellView for each cell it needs, and each cell's
        // BindingContext is then the item itself, not the view model.
        var collectionView = new CollectionView
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            ItemTemplate = new DataTemplate(CreateHistoryItemCellView)
            
        };
        
        collectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(SearchHistoryViewModel.Items));
        collectionView.SetBinding(IsVisibleProperty, nameof(SearchHistoryViewModel.HasItems));

        return collectionView;
    }

    private View CreateHistoryItemCellView()
    {
        var grid = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Padding = new Thickness(
                16,
                8)
        };
        
        var timerCustomImage = new CustomImage
        {
            FontImage = FontImageEnum.Timer,
            VerticalOptions = LayoutOptions.Center
        };
        grid.Children.Add(timerCustomImage);
        
        var nameLabel = new B22Label { VerticalOptions = LayoutOptions.Center };
        // The "." path binds to the item itself, so each entry is shown through its string form.
        nameLabel.SetBinding(Label.TextProperty, ".");
        grid.Children.Add(nameLabel);
        
        // Inside a cell the context is the item, so the command can't be bound by name; it is
        // taken from the stored view model instead, and if that field is null no command is set
        // and taps do nothing.
        var tapGestureRecognizer = new TapGestureRecognizer();

        if (_viewModel is not null)
        {
            tapGestureRecognizer.Command = _viewModel.TappedCommand;
        }
        // The tapped item itself becomes the command parameter.
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        grid.GestureRecognizers.Add(tapGestureRecognizer);
        
        return grid;
    }
}
