using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Text;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.ViewModels.Multiroom;
using OneApp.Views.Multiroom;

namespace OneApp.Views.Player;

/// <summary>
/// The speakers that can join the playing one, shown over the player while the multiroom view
/// model is Visible: a title, the follower count and one MultiroomActionCell a speaker, grouped
/// when there are several groups or the group has a subtitle (as in the multiroom sheet).
/// </summary>
public abstract class PlayerMultiroomViewBase : ContentView
{
    private readonly PlayerMultiroomViewModel _viewModel;

    protected PlayerMultiroomViewBase(PlayerMultiroomViewModel viewModel, int columns)
    {
        _viewModel = viewModel;
        BindingContext = viewModel;
        BackgroundColor = RalvinexColors.ActionBlack;
        this.SetBinding(IsVisibleProperty, nameof(PlayerMultiroomViewModel.Visible));

        var title = new H3Label
        {
            Text = FeatureResources.DranoLorMultiroomTitle,
            TextColor = RalvinexColors.RalvinexWhite,
            Margin = new Thickness(16, 16, 16, 0),
        };
        var followers = new B22Label
        {
            TextColor = RalvinexColors.RalvinexYellow,
            Padding = new Thickness(12, 0, 0, 16),
        };
        followers.SetBinding(Label.TextProperty, nameof(PlayerMultiroomViewModel.FollowerCountString));

        Layout = new GridItemsLayout(columns, ItemsLayoutOrientation.Vertical);
        List = new CollectionView
        {
            Header = followers,
            Margin = new Thickness(4, 0, 4, 0),
            GroupHeaderTemplate = new DataTemplate(typeof(SectionHeaderView)),
            ItemTemplate = new DataTemplate(() => new ContentView { Content = new MultiroomActionCell { Margin = new Thickness(4) } }),
            ItemsLayout = Layout,
        };

        var grid = new Grid { RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star)) };
        grid.Add(title, 0, 0);
        grid.Add(List, 0, 1);
        Content = grid;
    }

    protected CollectionView List { get; }

    protected GridItemsLayout Layout { get; }

    /// <summary>
    /// Asks the view model for the speakers again and shows them.
    /// </summary>
    protected async Task LoadProductsAsync()
    {
        await _viewModel.InitMultiroomAsync();
        var productGroups = _viewModel.MultiroomProductGroups;
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            if (productGroups.Count > 1 || !string.IsNullOrEmpty(productGroups.FirstOrDefault()?.SubTitle))
            {
                List.IsGrouped = true;
                List.ItemsSource = productGroups;
            }
            else
            {
                List.IsGrouped = false;
                List.ItemsSource = productGroups.FirstOrDefault();
            }
        });
    }
}
