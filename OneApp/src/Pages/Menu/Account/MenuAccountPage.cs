/*
 * Builds the account menu screen inside a scroll view: account info at the top, action cells
 * generated from AccountItems, then a two-row grid with sign-out and delete-account buttons. The
 * page sets Content directly and, when safe-area insets are reported, pushes the scroll view below
 * the navigation bar.
 */
using OneApp.Strings;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Navigation;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Noba;
using OneApp.Styles;

namespace OneApp.Pages.Menu.Account;

public class MenuAccountPage : BasePage
{
    private readonly MenuAccountPageModel _pageModel;
    /// <summary>
    /// Created by a field initializer, which C# runs before the base constructor, so the override
    /// below never sees it as null.
    /// </summary>
    private readonly ScrollView _scrollView = new ScrollView();

    public MenuAccountPage(MenuAccountPageModel pageModel)
        : base(pageModel)
    {
        _pageModel = pageModel;
        PrepareUI();
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        // The top margin adds the inset and the bar height; a 47 top inset with a 44 bar gives 91,
        // keeping content clear of both.
        _scrollView.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, SharedDimens.Spacing32);
    }


    private void PrepareUI()
    {
        var accountInfoView = new AccountInfoView
        {
            BindingContext = _pageModel.AccountInfoVM
        };

        var accountItemsSource = _pageModel.AccountItems;
        var stackLayout = new StackLayout
        {
            Margin = new Thickness(0, 52, 0, 0),
            VerticalOptions = LayoutOptions.End,
        };
        BindableLayout.SetItemsSource(stackLayout, accountItemsSource);

        // BindableLayout makes one ContentView per item in AccountItems and sets that item as its
        // BindingContext, which the inner CommandActionCell inherits.
        BindableLayout.SetItemTemplate(stackLayout, new DataTemplate(
            () => new ContentView
            {
                Content = new CommandActionCell()
            }
        ));

        var signOutButton = new SmallSecondaryButton
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Fill,
            Text = _pageModel.SignOutText,
            Command = _pageModel.SignOutCommand
        };

        // IsEnabled, Text and Command are read once here; HasAccountAction is not bound, so the
        // enabled state does not follow later changes.
        var deleteAccountButton = new SmallSecondaryButton
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Text = _pageModel.DeleteAccountText,
            Command = _pageModel.DeleteAccountCommand,
            IsEnabled = !_pageModel.HasAccountAction,
            TextColor = RalvinexColors.WarningRed,
            BorderColor = RalvinexColors.WarningRed
        };

        // Sign-out has no row set and stays in row 0; with 32-high rows and 40 spacing, the delete
        // button starts 72 below it.
        Grid.SetRow(deleteAccountButton, 1);

        var buttonContainer = new Grid
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 16),
            RowSpacing = 40,
            RowDefinitions =
            {
                new RowDefinition { Height = 32 },
                new RowDefinition { Height = 32 }
            },
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Auto },
            },
            Children =
            {
                signOutButton,
                deleteAccountButton
            }
        };

        var container = new StackLayout
        {
            Children =
            {
                accountInfoView,
                stackLayout,
                buttonContainer
            }
        };

        _scrollView.Content = container;
        Content = _scrollView;
    }
}
