/*
 * Shows multiroom products in a two-column swipe sheet, under a header bound to the follower count
 * text. The title label also takes the base class's pan gesture, so it can be used to drag the
 * sheet. Products load through the view model on the first Opened, and the _inited flag stops
 * later calls from loading again. Closed disposes the view model, and the bottom safe-area inset
 * becomes a list footer except on iPad.
 */
using System.Threading.Tasks;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Text;
using OneApp.Strings;
using OneApp.ViewModels.Multiroom;
using OneApp.Views.Multiroom;

namespace OneApp.Views.Sheet;

public class MultiroomSheet : SwipeSheetBase
{
    private readonly PlayerMultiroomViewModel _viewModel;
    private readonly CollectionView _collectionView;

    /// <summary>
    /// Set once the products have loaded; nothing here resets it, and that includes Closed.
    /// </summary>
    private bool _inited;

    public MultiroomSheet()
    {
        _viewModel = new PlayerMultiroomViewModel();
        _collectionView = new CollectionView();

        TitleLabel = new H3Label
        {
            TextColor = Styles.RalvinexColors.RalvinexWhite,
            Margin = new Thickness(16, 16, 16, 0),
        };

        // Lets a drag that starts on the title move the sheet.
        TitleLabel.GestureRecognizers.Add(PanGesture);

        SetupCollectionView();

        BindingContext = _viewModel;
        Title = FeatureResources.DranoLorMultiroomTitle;
        RoundedCornerBackgroundView.BackgroundColor = Styles.RalvinexColors.ActionBlack;
        RoundedBottomCornerBackgroundView.BackgroundColor = Styles.RalvinexColors.ActionBlack;
        SetContentRowToStar();
    }

    public override void Closed(bool isCancelled)
    {
        _viewModel.Dispose();
    }

    public override async void Opened()
    {
        await SetMultiroomProducts();
    }

    public override void ApplySafeAreaInsetsIfAny(Thickness safeAreaInsets)
    {
        if (!IsIPad)
        {
            // The footer's height equals the bottom inset, so the last row can scroll clear of it.
            _collectionView.Footer = new ContentView
            {
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = safeAreaInsets.Bottom,
            };
        }
    }

    public async Task SetMultiroomProducts()
    {
        if (!_inited)
        {
            await _viewModel.InitMultiroomAsync();
            var productGroups = _viewModel.MultiroomProductGroups;
            // Grouping is used when there is more than one group or the single group has a
            // subtitle; for example, one group with an empty subtitle gives a flat list.
            if (productGroups.Count > 1 || !string.IsNullOrEmpty(productGroups?.FirstOrDefault()?.SubTitle))
            {
                _collectionView.IsGrouped = true;
                _collectionView.ItemsSource = productGroups;
            }
            else
            {
                _collectionView.IsGrouped = false;
                // In the flat case, the first group object itself becomes the items source.
                _collectionView.ItemsSource = productGroups.FirstOrDefault();
            }
            _inited = true;
        }
    }

    private void SetupCollectionView()
    {
        _collectionView.Header = CreateHeader();
        _collectionView.Margin = new Thickness(4, 0, 4, 0);
        _collectionView.GroupHeaderTemplate = new DataTemplate(typeof(SectionHeaderView));
        _collectionView.ItemTemplate = new DataTemplate(SetupCell);
        // Two columns with no item spacing; the gaps come from each cell's 4-unit margin and the
        // list's side margins.
        _collectionView.ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical) { HorizontalItemSpacing = 0, VerticalItemSpacing = 0 };
        Content = _collectionView;
    }

    private B22Label CreateHeader()
    {
        var header = new B22Label
        {
            TextColor = Styles.RalvinexColors.RalvinexYellow,
            Padding = new Thickness(12, 0, 0, 16),
        };
        // The path resolves against the sheet's BindingContext, which is set to the view model in
        // the constructor.
        header.SetBinding(Label.TextProperty, nameof(PlayerMultiroomViewModel.FollowerCountString));
        return header;
    }

    private ContentView SetupCell()
    {
        return new ContentView
        {
            Content = new MultiroomActionCell
            {
                Margin = new Thickness(4),
            }
        };
    }
}
