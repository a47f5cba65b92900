/*
 * Builds a tablet product list screen in code and binds it to a MyProductListTabletViewModel. The
 * constructor sets the binding context, then PrepareUIElements fills a two-row grid: a fixed title
 * bar row on top and a two-column product collection below. The collection's header shows the
 * online Bluetooth products and its footer shows the offline Bluetooth products and a standby
 * button, so both scroll with the grid. The title bar is rebuilt from the same control instances
 * whenever the view model reports a HomesEnabled change, switching between a home-name dropdown
 * and a standby icon. Most controls bind by property name to the view model.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Converters;
using BoolToColorConverter = OneApp.Helpers.BoolToColorConverter;
using OneApp.Controls.Extensions;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Platforms.Android;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.Settings;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.StateMessages;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.ProductSelect;

namespace OneApp.Views.ProductSelect;

public class MyProductListTabletView : ContentView
{
    /// <summary>
    /// Kept alongside BindingContext because some controls take a command or collection straight
    /// from the view model instead of binding, and OnSizeAllocated reads HomesEnabled.
    /// </summary>
    private readonly MyProductListTabletViewModel _viewModel;

    /// <summary>
    /// Row 0 holds the title bar and row 1 the product collection; protected so an override of
    /// PrepareUIElements can add to it.
    /// </summary>
    protected readonly Grid _contentGrid = new();
    private Grid _titleGrid;
    /// <summary>
    /// These views are built once in SetupTitleBar and re-added on every ApplyHomesLayout call, so
    /// their bindings and tap handlers carry over when the layout switches.
    /// </summary>
    private View _homesContext;
    private View _plusIcon;
    private View _menuIcon;
    private View _standbyIcon;
    private Grid _homesContainer;
    private H3Label _homesLabel;

    private Grid _homesContextGrid;
    /// <summary>
    /// Created at field initialization because CreateOnlineBluetoothView sets its Header before
    /// CreateCollectionView configures the rest of it.
    /// </summary>
    private AppCollectionView _productsCollection = new(true);
    private StackLayout _onlineBluetoothProducts = new();
    private CustomProductsGrid _offlineBluetoothProducts = new(hasStandbyButton: true);
    /// <summary>
    /// Attached to the homes grid; CreateHomesContext runs once per view, so Tapped gets a single
    /// handler.
    /// </summary>
    private readonly TapGestureRecognizer _tap = new();

    public MyProductListTabletView(MyProductListTabletViewModel model)
    {
        // Set before any control is built, so each name-based SetBinding resolves against the view
        // model as soon as it is made.
        BindingContext = model;
        _viewModel = model;

        PrepareUIElements();
    }

    /// <summary>
    /// An override must still create _homesLabel through SetupTitleBar, because OnSizeAllocated
    /// uses it whenever HomesEnabled is true.
    /// </summary>
    protected virtual void PrepareUIElements()
    {
        _contentGrid.RowSpacing = 0;
        // 118 is the title grid's top margin of 46 plus its 72-unit row.
        _contentGrid.AddRowDefinition(new RowDefinition(118));
        _contentGrid.AddRowDefinition(new RowDefinition(GridLength.Star));

        SetupTitleBar();
        CreateOnlineBluetoothView();
        CreateCollectionView();
        CreateOfflineBluetoothView();

        Content = _contentGrid;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        // The home label is only in the title bar when homes are enabled, so its width cap only
        // matters then.
        if (!_viewModel.HomesEnabled) return;

        // Skips allocations with no width, which would give a negative cap.
        if (width > 0)
        {
            // Keeps 200 units for the icons and margins beside the name; a 1024-wide view caps the
            // label at 824.
            _homesLabel.MaximumWidthRequest = width - 200;
        }
    }

    private void SetupTitleBar()
    {
        _titleGrid = new Grid
        {
            ColumnSpacing = 16,
            VerticalOptions = LayoutOptions.Start,
            Margin = new Thickness(16, 46, 16, 0),
            RowDefinitions =
            {
                new RowDefinition { Height = 72 }
            }
        };

        _homesContext = CreateHomesContext();
        _plusIcon = CreatePlusIcon();
        _menuIcon = CreateMenuIcon();
        _standbyIcon = CreateStandbyIcon();

        // Lives as long as the view model holds it and redoes the title bar on each HomesEnabled
        // change.
        _viewModel.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(_viewModel.HomesEnabled))
            {
                ApplyHomesLayout(_viewModel.HomesEnabled);
            }
        };

        // PropertyChanged only reports later changes, so the starting state is applied here.
        ApplyHomesLayout(_viewModel.HomesEnabled);

        _contentGrid.AddWithSpan(_titleGrid, 0, 0);
    }

    private void ApplyHomesLayout(bool homesEnabled)
    {
        // Clearing children and columns first lets this run any number of times without stacking
        // duplicate views.
        _titleGrid.Children.Clear();
        _titleGrid.ColumnDefinitions.Clear();

        // Column 0 takes the remaining width; the plus and menu icons size to their content.
        _titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        _titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        _titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        // Only column 0 changes between modes: the home dropdown when homes are enabled, the
        // standby icon otherwise.
        if (homesEnabled)
        {
            _titleGrid.Add(_homesContext, 0, 0);
            _titleGrid.Add(_plusIcon, 1, 0);
            _titleGrid.Add(_menuIcon, 2, 0);
        }
        else
        {
            _titleGrid.Add(_standbyIcon, 0, 0);
            _titleGrid.Add(_plusIcon, 1, 0);
            _titleGrid.Add(_menuIcon, 2, 0);
        }
    }

    private Grid CreateHomesContext()
    {
        _homesContextGrid = new Grid
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Start
        };

        // Auto width for the name, 30 units for the chevron, and the rest left as star width.
        _homesContextGrid.ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Auto },
            new ColumnDefinition { Width = 30 },
            new ColumnDefinition { Width = GridLength.Star }
        };

        _homesLabel = new H3Label
        {
            FontSize = 24,
            FontAttributes = FontAttributes.Bold,
            VerticalTextAlignment = TextAlignment.Center,
            LineBreakMode = LineBreakMode.TailTruncation,
            HorizontalOptions = LayoutOptions.Start,
            MaxLines = 1
        };
        // One line, cut at the tail, so a long home name stops at the width set in
        // OnSizeAllocated.
        _homesLabel.SetBinding(Label.TextProperty, nameof(_viewModel.SelectedHomeName));
        _homesContextGrid.AddWithSpan(_homesLabel, 0, 0);

        var dropDownIcon = new FontImageView
        {
            FontImage = FontImageEnum.ChevronDownB,
            VerticalOptions = LayoutOptions.Center,
            LineHeight = 1.4f,
            InputTransparent = true
        };

        // The chevron shows only when there is more than one home, and it ignores input so taps
        // reach the grid's recognizer.
        dropDownIcon.SetBinding(IsVisibleProperty, nameof(_viewModel.HasMoreThanOneHome));
        _homesContextGrid.AddWithSpan(dropDownIcon, 0, 1);

        _tap.Tapped += HomesOnTapped;
        _homesContextGrid.GestureRecognizers.Add(_tap);

        return _homesContextGrid;
    }

    private void HomesOnTapped(object sender, TappedEventArgs e)
    {
        // The command gets the homes grid's rectangle from GetViewRect as its parameter, not the
        // tap arguments.
        _viewModel.HomesLabelTappedCommand.TryExecute(_homesContextGrid.GetViewRect());
    }

    private ContentView CreatePlusIcon()
    {
        var plusFontImageView = new FontImageView
        {
            FontImage = FontImageEnum.PlusOutlineB,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            InputTransparent = true
        };

        // 32 by 32 with a 16 corner radius draws a circle with no outline.
        var icon = new Border
        {
            HeightRequest = 32,
            WidthRequest = 32,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Content = plusFontImageView,
            BackgroundColor = RalvinexColors.RalvinexYellow,
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = 16
            }
        };

        var tapGesture = new TapGestureRecognizer();
        // The recognizer sits on the outer ContentView, which fills the 72-unit row, so the tap
        // area is taller than the 32-unit circle.
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(_viewModel.NavigateToAddProduct)));

        return new ContentView
        {
            Content = icon,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Center,
            GestureRecognizers = { tapGesture }
        };
    }

    private ContentView CreateMenuIcon()
    {
        var menuFontImageView = new FontImageView
        {
            FontImage = FontImageEnum.AdditionalB,
            InputTransparent = true,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 24,
        };

        var menuIcon = new ContentView
        {
            Content = menuFontImageView,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
        };

        var tapGesture = new TapGestureRecognizer();
        // The glyph ignores input, so taps land on this ContentView's recognizer, bound by name to
        // NavigateToMenuCommand.
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_viewModel.NavigateToMenuCommand));
        menuIcon.GestureRecognizers.Add(tapGesture);

        return menuIcon;
    }

    private FontImageButton CreateStandbyIcon()
    {
        // OnTapCommand is assigned once from the current StandbyCommand value rather than bound.
        var standbyIcon = new FontImageButton
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center,
            OnTapCommand = _viewModel.StandbyCommand,
            FontImage = FontImageEnum.Standby,
            FontSize = 32,
            FontColor = RalvinexColors.Black,
        };

        standbyIcon.SetDescription(FeatureResources.HomeStandbyIpadOptionAll);

        // Enabled state and colour both follow CanOpenStandbySheet, and the colour binding
        // replaces the Black set above: black when true, disabled grey when false.
        standbyIcon.SetBinding(IsEnabledProperty, nameof(_viewModel.CanOpenStandbySheet));
        standbyIcon.SetBinding(FontImageButton.FontColorProperty,
            new Binding(nameof(_viewModel.CanOpenStandbySheet),
                converter: new BoolToColorConverter
                {
                    TrueColor = RalvinexColors.Black,
                    FalseColor = RalvinexColors.GreyDisabled
                }));

        return standbyIcon;
    }

    private void CreateOnlineBluetoothView()
    {
        _onlineBluetoothProducts.Spacing = 0;

        // BindableLayout creates a MyProductHorizontalActionCell for every item at once.
        // ItemsSource is the collection instance itself, not a binding, so it tracks that
        // instance.
        BindableLayout.SetItemTemplate(_onlineBluetoothProducts, new DataTemplate(typeof(MyProductHorizontalActionCell)));
        BindableLayout.SetItemsSource(_onlineBluetoothProducts, _viewModel.OnlineBluetoothProducts);

        var productsContentView = new ContentView
        {
            Content = _onlineBluetoothProducts,
            VerticalOptions = LayoutOptions.Start
        };

        // 12 units of vertical padding only while there are online products; with none, the header
        // is also hidden.
        productsContentView.SetBinding(Microsoft.Maui.Controls.Compatibility.Layout.PaddingProperty, new Binding(nameof(_viewModel.HasOnlineBluetoothProducts),
                converter: new ObjectToObjectConverter(true)
                {
                    TrueObject = new Thickness(0, 12),
                    FalseObject = new Thickness(0, 0),
                })
            );
        productsContentView.SetBinding(IsVisibleProperty, nameof(_viewModel.HasOnlineBluetoothProducts));
        // The online list becomes the collection's header, so it scrolls above the product grid.
        _productsCollection.Header = productsContentView;
    }

    private void CreateCollectionView()
    {
        // Two columns, filled row by row, with 8 units between them.
        _productsCollection.ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical)
        {
            HorizontalItemSpacing = 8
        };

        _productsCollection.IsGrouped = false;
        _productsCollection.Margin = new Thickness(8, 0);

        _productsCollection.ItemTemplate = new DataTemplate(CreateMyProductCell);

        // Every cell is sized from the first one, so product cells must share one height.
        _productsCollection.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;

        // Bound by name, so replacing ProductsToShow on the view model updates the grid.
        _productsCollection.SetBinding(ItemsView.ItemsSourceProperty, nameof(_viewModel.ProductsToShow));

        _contentGrid.AddWithSpan(_productsCollection, 1, 0);
    }

    private void CreateOfflineBluetoothView()
    {
        // CustomProductsGrid receives the offline products through its own bindable Products
        // property.
        _offlineBluetoothProducts.SetBinding(CustomProductsGrid.ProductsProperty, nameof(_viewModel.OfflineBluetoothProducts));

        var standbyFontImageView = new FontImageView
        {
            FontImage = FontImageEnum.Standby,
            FontSize = 24,
            VerticalOptions = LayoutOptions.Center
        };
        // The standby icon and label turn grey together when the standby sheet can't be opened.
        standbyFontImageView.SetBinding(Label.TextColorProperty,
            new Binding(nameof(_viewModel.CanOpenStandbySheet),
                converter: new BoolToColorConverter
                {
                    TrueColor = RalvinexColors.RalvinexBlack,
                    FalseColor = RalvinexColors.GreyDisabled,
                }));

        var standbyLabel = new B12Label
        {
            Text = FeatureResources.Standby,
            VerticalOptions = LayoutOptions.Center
        };
        standbyLabel.SetBinding(Label.TextColorProperty,
            new Binding(nameof(_viewModel.CanOpenStandbySheet),
                converter: new BoolToColorConverter
                {
                    TrueColor = RalvinexColors.RalvinexBlack,
                    FalseColor = RalvinexColors.GreyDisabled,
                }));

        var standbyStackLayout = new HorizontalStackLayout
        {
            Spacing = 12,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Center,
            Children =
            {
                standbyFontImageView,
                standbyLabel
            },
        };

        // The bottom margin is BottomBarHeightDP plus 24.
        var border = new Border
        {
            BackgroundColor = RalvinexColors.ActionGrey,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Padding = new Thickness(24, 8),
            Content = standbyStackLayout,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = 4,
            },
            Margin = new Thickness(0, 12, 0, AndroidWindowProperties.BottomBarHeightDP + 24),
        };

        var tap = new TapGestureRecognizer();
        tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(_viewModel.StandbyCommand));
        border.GestureRecognizers.Add(tap);
        // Shown only when homes are enabled, while the title bar shows its standby icon only when
        // they are disabled, so standby stays reachable in either mode.
        border.SetBinding(IsVisibleProperty, nameof(_viewModel.HomesEnabled));
        border.SetBinding(IsEnabledProperty, nameof(_viewModel.CanOpenStandbySheet));

        var footer = new VerticalStackLayout
        {
            Spacing = 12,
            Padding = new Thickness(0, 12, 0, 24),
            Children =
            {
                _offlineBluetoothProducts,
                border
            },
        };

        // The offline products and the standby pill scroll in below the last product row.
        _productsCollection.Footer = footer;
    }

    /// <summary>
    /// The DataTemplate calls this for each cell it creates, so every item gets its own
    /// MyProductActionCell in a new ContentView.
    /// </summary>
    private ContentView CreateMyProductCell()
    {
        return new ContentView
        {
            Content = new MyProductActionCell()
        };
    }
}
