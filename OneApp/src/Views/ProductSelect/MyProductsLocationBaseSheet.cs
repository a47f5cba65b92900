/*
 * Builds the abstract base for a swipe-up sheet whose top row shows the selected home's name with
 * a dropdown arrow, an add button and a menu button, driven by a
 * MyProductsLocationBaseSheetViewModel set as the binding context. CloseSheet stores whether to go
 * on to adding a product and requests dismissal. Closed completes TaskCompletionSource with that
 * flag, detaches the home tap handler, then notifies the view model and the subclass. Tapping the
 * home name hands that area's screen rectangle to the view model. Each positive size allocation
 * caps the name's width, so a long name truncates instead of crowding the buttons.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Extensions;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Sheets;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductSelect;
using System.Threading.Tasks;

namespace OneApp.Views.ProductSelect;

abstract internal class MyProductsLocationBaseSheet : SwipeSheetBase
{
    private MyProductsLocationBaseSheetViewModel _viewModel;
    private Label _homesLabel;
    private Grid _homesContextGrid;
    protected readonly Grid _container = new Grid();
    /// <summary>
    /// Kept as a field so Closed can detach HomesOnTapped from the same recognizer it was added to.
    /// </summary>
    private readonly TapGestureRecognizer _tap = new();

    /// <summary>
    /// Completed with ShouldNavigateToAddProduct on close; because TrySetResult is used, only the
    /// first close sets the result.
    /// </summary>
    public TaskCompletionSource<bool> TaskCompletionSource { get; } = new();
    
    public MyProductsLocationBaseSheet(MyProductsLocationBaseSheetViewModel viewModel)
    {
        _viewModel = viewModel;
        BindingContext = viewModel;
        // Lets the view model close its own sheet; the bool it passes becomes
        // ShouldNavigateToAddProduct.
        _viewModel.CloseSheetCommand = new RelayCommand<bool>(CloseSheet);
        
        SetupSwipeBar();
        _container.GestureRecognizers.Add(PanGesture);
        SetContentRowToStar();
        SetAlwaysFullHeight();
    }

    /// <summary>
    /// Stays false unless CloseSheet or a subclass sets it, so a close that bypasses CloseSheet
    /// yields false.
    /// </summary>
    protected bool ShouldNavigateToAddProduct { get; set; }

    public sealed override void Opened()
    {
        _viewModel.Opened();
        OnOpenedAfterLoadingProducts();
    }

    public sealed override void Closed(bool isCancelled)
    {
        TaskCompletionSource.TrySetResult(ShouldNavigateToAddProduct);
        // Unsubscribing stops the recognizer from calling back into this sheet after it has
        // closed.
        _tap.Tapped -= HomesOnTapped;
        
        _viewModel.Closed();
        OnClosed();

        base.Closed(isCancelled);
    }
    
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // Early layout passes can report zero or less; skipping them avoids setting a negative
        // maximum width.
        if (width > 0)
        {
            // Reserves 180 for the arrow, buttons and spacing. For example, on a 390-wide sheet
            // the name may use at most 210 before tail truncation cuts it.
            _homesLabel.MaximumWidthRequest = width - 180;
        }
    }
    
    protected virtual void OnOpenedAfterLoadingProducts()
    {
        
    }
    
    protected virtual void OnClosed()
    {
        
    }

    /// <summary>
    /// Builds the row, sets _container as Content and creates _homesLabel, which OnSizeAllocated
    /// writes to.
    /// </summary>
    protected virtual void PrepareUIElements()
    {
        CreateContainer();
        CreateHomesContext();
        CreatePlusButton();
        CreateMenuIcon();
    }
    
    protected ContentView CreateMyProductCell()
    {
        return new ContentView
        {
            Content = new MyProductActionCell()
        };
    }
    
    private void CreateContainer()
    {
        // The Star column holds the home name and absorbs spare width; the two Auto columns hug
        // the add and menu buttons, 16 apart through ColumnSpacing.
        _container.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition
            {
                Width = GridLength.Star
            },
            new ColumnDefinition
            {
                Width = GridLength.Auto
            },
            new ColumnDefinition
            {
                Width = GridLength.Auto
            }
        };
        _container.RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition
            {
                Height = 72
            }
        };
        _container.ColumnSpacing = 16;
        _container.RowSpacing = 0;
        Content = _container;
    }

    private void CreateHomesContext()
    {
        _homesContextGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start,
            Margin = new Thickness(16, 0, 0, 0)
        };
        // Auto fits the name, a fixed 30 holds the arrow, and Star takes any leftover space.
        _homesContextGrid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition
            {
                Width = GridLength.Auto
            },
            new ColumnDefinition
            {
                Width = 30
            },
            new ColumnDefinition
            {
                Width = GridLength.Star
            }
        };

        // MaxLines 1 with TailTruncation keeps a long name on one line; the MaximumWidthRequest
        // set in OnSizeAllocated decides where it is cut.
        _homesLabel = new H3Label
        {
            FontSize = 20,
            FontAttributes = FontAttributes.Bold,
            VerticalTextAlignment = TextAlignment.Center,
            LineBreakMode = LineBreakMode.TailTruncation,
            HorizontalOptions = LayoutOptions.Start,
            MaxLines = 1,
        };
        _homesLabel.SetBinding(Label.TextProperty, nameof(MyProductsLocationBaseSheetViewModel.SelectedHomeName));
        _homesContextGrid.AddWithSpan(_homesLabel, 0, 0, columnSpan: 1);

        // InputTransparent lets taps on the arrow reach the grid's _tap.
        var dropdown = new FontImageView
        {
            FontImage = Core.Models.FontImage.FontImageEnum.ArrowDropDown,
            VerticalOptions = LayoutOptions.Center,
            LineHeight = 1.4f,
            InputTransparent = true
        };
        // The arrow shows only while HasMoreThanOneHome is true, but the tap handler stays
        // attached either way.
        dropdown.SetBinding(FontImageView.IsVisibleProperty, nameof(MyProductsLocationBaseSheetViewModel.HasMoreThanOneHome));
        
        _homesContextGrid.AddWithSpan(dropdown, 0, 1, columnSpan: 1);
        
        _tap.Tapped += HomesOnTapped;
        _homesContextGrid.GestureRecognizers.Add(_tap);

        _container.Add(_homesContextGrid, 0, 0);
    }

    private void HomesOnTapped(object sender, TappedEventArgs e)
    {
        // Passes the homes grid's rectangle from GetViewRect as the command parameter, through
        // TryExecute rather than a bound command.
        _viewModel.HomesLabelTappedCommand.TryExecute(_homesContextGrid.GetViewRect());
    }
    
    private void CreatePlusButton()
    {
        var plusIcon = new FontImageView
        {
            FontImage = Core.Models.FontImage.FontImageEnum.Add,
            TextColor = RalvinexColors.RalvinexBlack,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true,
        };
        
        // A 32 by 32 border with radius 16 forms a circle; the space around it comes from the
        // container's ColumnSpacing.
        var border = new Border
        {
            HeightRequest = 32,
            WidthRequest = 32,
            Content = plusIcon,
            BackgroundColor = RalvinexColors.RalvinexYellow,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(16)
            }
        };

        var tap = new TapGestureRecognizer();
        // Bound by path, so it resolves against the view model inherited as the binding context.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MyProductsLocationBaseSheetViewModel.OpenAddSheetCommand));
        
        var container = new ContentView
        {
            Content = border
        };
        container.GestureRecognizers.Add(tap);
        
        container.SetDescription(FeatureResources.VoiceOverAddproducts);
        container.SetAccessibilityRole(AccessibilityViewType.Button);
        // The same command serves the Android accessibility action, so a screen reader activation
        // does what a tap does.
        container.SetBinding(AccessibilityBehaviour.AndroidCommandProperty,
            new Binding(nameof(MyProductsLocationBaseSheetViewModel.OpenAddSheetCommand)));
        container.SetAccessibilityFocus();
        
        _container.Add(container, 1, 0);
    }
    
    private void CreateMenuIcon()
    {
        // The right margin of 16 keeps the button off the sheet's edge. The command is assigned
        // once, so a later replacement on the view model isn't picked up.
        var menuIcon = new FontImageButton
        {
            VerticalOptions = LayoutOptions.Center,
            OnTapCommand = _viewModel.NavigateToMenuCommand,
            FontImage = Core.Models.FontImage.FontImageEnum.Filter,
            Margin = new Thickness(0, 0, 16, 0)
        };

        menuIcon.SetDescription(FeatureResources.SupportCategoryAccount);
        
        _container.Add(menuIcon, 2, 0);
    }
    
    /// <summary>
    /// async void because RelayCommand&lt;bool&gt; wraps a plain action; the flag is set on the
    /// main thread before dismissal so that Closed reads the new value.
    /// </summary>
    private async void CloseSheet(bool shouldNavigateToAddProduct)
    {
        await UiContext.InvokeOnMainThreadAsync(async () =>
        {
            ShouldNavigateToAddProduct = shouldNavigateToAddProduct;
            await RequestDismissFromSheetAsync();
        });
    }
}
