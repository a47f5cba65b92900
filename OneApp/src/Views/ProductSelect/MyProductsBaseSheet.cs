/*
 * Builds the abstract base for a swipe-up sheet whose top row holds an add button, a menu button
 * and a standby button, all driven by a MyProductsBaseSheetViewModel set as the binding context.
 * The constructor points the view model's CloseSheetCommand back at CloseSheet and puts the pan
 * gesture on _container. The row itself is built only when PrepareUIElements runs, which also
 * makes _container the sheet's Content. CloseSheet records whether to go on to adding a product
 * and asks the sheet to dismiss. Closed then completes TaskCompletionSource with that flag, so
 * whoever awaits the task learns how the sheet ended.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters;
using BoolToColorConverter = OneApp.Helpers.BoolToColorConverter;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Sheets;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.Views.ProductSelect;

abstract internal class MyProductsBaseSheet : SwipeSheetBase
{
    private MyProductsBaseSheetViewModel _viewModel;
    protected readonly Grid _container = new Grid();

    /// <summary>
    /// Completed with ShouldNavigateToAddProduct when the sheet closes; because Closed uses
    /// TrySetResult, a second close leaves the first result in place.
    /// </summary>
    public TaskCompletionSource<bool> TaskCompletionSource { get; } = new();
    
    public MyProductsBaseSheet(MyProductsBaseSheetViewModel viewModel)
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
    /// Stays false unless CloseSheet or a subclass sets it, so a close that doesn't pass through
    /// CloseSheet completes the task with false.
    /// </summary>
    protected bool ShouldNavigateToAddProduct { get; set; }

    /// <summary>
    /// Sealed, so subclasses hook in through OnOpenedAfterLoadingProducts, which runs only after
    /// _viewModel.Opened has returned.
    /// </summary>
    public sealed override void Opened()
    {
        _viewModel.Opened();
        OnOpenedAfterLoadingProducts();
    }

    public sealed override void Closed(bool isCancelled)
    {
        // Set first, before the view model and subclass hear of the close, so the result is the
        // flag exactly as CloseSheet left it.
        TaskCompletionSource.TrySetResult(ShouldNavigateToAddProduct);
        
        _viewModel.Closed();
        OnClosed();

        base.Closed(isCancelled);
    }
    
    protected virtual void OnOpenedAfterLoadingProducts()
    {
        
    }
    
    protected virtual void OnClosed()
    {
        
    }

    /// <summary>
    /// Subclasses may override this; the row and the sheet's Content exist only once it has run.
    /// </summary>
    protected virtual void PrepareUIElements()
    {
        CreateContainer();
        CreatePlusIcon();
        CreateMenuIcon();
        CreateAllStandbyIcon();
    }
    
   /// <summary>
   /// Each call returns a new cell instance wrapped in its own ContentView.
   /// </summary>
   protected ContentView CreateMyProductCell()
    {
        return new ContentView
        {
            Content = new MyProductActionCell()
        };
    }

    private void CreateContainer()
    {
        // The two Auto columns hug the add and menu buttons, and the Star column takes the
        // remaining width so the standby button, aligned End, lands at the right edge.
        _container.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition
            {
                Width = GridLength.Auto
            },
            new ColumnDefinition
            {
                Width = GridLength.Auto
            },
            new ColumnDefinition
            {
                Width = GridLength.Star
            }
        };
        _container.RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition
            {
                // Each button's size plus its vertical padding or margin sums to this 72: add 16 +
                // 32 + 24, menu 12 + 40 + 20, standby 8 + 48 + 16.
                Height = 72
            }
        };
        _container.ColumnSpacing = 0;
        _container.RowSpacing = 0;
        Content = _container;
    }

    private void CreatePlusIcon()
    {
        // InputTransparent lets taps on the glyph fall through to the outer ContentView's gesture.
        var plusIcon = new FontImageView
        {
            FontImage = Core.Models.FontImage.FontImageEnum.Add,
            TextColor = RalvinexColors.RalvinexBlack,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true,
        };
        
        // A 32 by 32 border with corner radius 16 draws a full circle behind the plus glyph.
        var border = new Border
        {
            Padding = new Thickness(0),
            HeightRequest = 32,
            WidthRequest = 32,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Content = plusIcon,
            Margin = new Thickness(0),
            BackgroundColor = RalvinexColors.RalvinexYellow,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(16)
            }
        };

        var tap = new TapGestureRecognizer();
        // Bound by path rather than assigned, so it resolves against the view model inherited
        // through the sheet's BindingContext.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MyProductsBaseSheetViewModel.OpenAddSheetCommand));
        
        var container = new ContentView
        {
            Padding = new Thickness(16, 16, 10, 24),
            Content = border
        };
        container.GestureRecognizers.Add(tap);
        
        container.SetDescription(FeatureResources.VoiceOverAddproducts);
        container.SetAccessibilityRole(AccessibilityViewType.Button);
        // The same command is bound for the Android accessibility action, so activating the button
        // from a screen reader does what a tap does.
        container.SetBinding(AccessibilityBehaviour.AndroidCommandProperty,
            new Binding(nameof(MyProductsBaseSheetViewModel.OpenAddSheetCommand)));
        container.SetAccessibilityFocus();
        
        _container.Add(container, 0, 0);
    }

    private void CreateMenuIcon()
    {
        // OnTapCommand receives the command object as it is at build time, so a later replacement
        // on the view model won't reach this button.
        var menuIcon = new FontImageButton
        {
            HeightRequest = 40,
            WidthRequest = 40,
            Margin = new Thickness(2, 12, 2, 20),
            Padding = new Thickness(8),
            OnTapCommand = _viewModel.NavigateToMenuCommand,
            FontImage = Core.Models.FontImage.FontImageEnum.Filter,
        };

        menuIcon.SetDescription(FeatureResources.SupportCategoryAccount);
        
        _container.Add(menuIcon, 1, 0);
    }
    private void CreateAllStandbyIcon()
    {
        var standbySheetIcon = new FontImageButton
        {
            HeightRequest = 48,
            WidthRequest = 48,
            Margin = new Thickness(16, 8, 16, 16),
            Padding = new Thickness(8),
            HorizontalOptions = LayoutOptions.End,
            OnTapCommand = _viewModel.StandbyCommand,
            FontImage = Core.Models.FontImage.FontImageEnum.Standby,
            FontSize = 32,
            FontColor = RalvinexColors.Black
        };

        standbySheetIcon.SetDescription(FeatureResources.HomeStandbyIpadOptionAll);
        
        // CanOpenStandbySheet drives both the enabled state and the color, showing GreyDisabled
        // while false; the Black set above applies only until the binding takes over.
        standbySheetIcon.SetBinding(IsEnabledProperty, nameof(MyProductsBaseSheetViewModel.CanOpenStandbySheet));
        standbySheetIcon
            .SetBinding(FontImageButton.FontColorProperty, new Binding(nameof(MyProductsBaseSheetViewModel.CanOpenStandbySheet),
                converter: new BoolToColorConverter
                {
                    TrueColor = RalvinexColors.Black,
                    FalseColor = RalvinexColors.GreyDisabled             
                }));

        _container.Add(standbySheetIcon, 2, 0);
    }

    /// <summary>
    /// async void because RelayCommand&lt;bool&gt; wraps a plain action; the flag is set on the
    /// main thread before dismissal so Closed, which reads it, sees the new value.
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
