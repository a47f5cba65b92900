/*
 * Shows a collapsible section whose header is a text label with an arrow icon and whose body is a
 * two-column grid of product cells, one per view model in Products. The constructor first builds
 * the outer rows, the body columns and the expander, then fills the body. Assigning a new
 * collection moves the CollectionChanged subscription onto it and rebuilds the body, and any later
 * change in that collection rebuilds it again. The expanded state is held twice, in the expander
 * and in the arrow's rotation, and SetExpandIcon brings the icon back in step after each toggle.
 */
using System.Collections.Specialized;
using OneApp.Controls.Common;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Platforms.Android;
using OneApp.Controls.Styles;
using OneApp.Controls.Styles.Items;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.FontImage;
using OneApp.Helpers.Reactive;
using OneApp.ViewModels.ProductSelect;
using OneApp.Strings;

namespace OneApp.Views.ProductSelect;

internal class CustomProductsGrid : Grid
{

    /// <summary>
    /// The change handler runs when a new collection is assigned; item changes inside that
    /// collection reach the grid through the CollectionChanged subscription made there.
    /// </summary>
    public static readonly BindableProperty ProductsProperty = BindableProperty.Create(nameof(Products),
        typeof(DispatchedObservableCollection<MyProductCellViewModel>),
        typeof(CustomProductsGrid),
        new DispatchedObservableCollection<MyProductCellViewModel>(),
        defaultBindingMode: BindingMode.OneWay,
        propertyChanged: OnProductsChanged);
    private CommunityToolkit.Maui.Views.Expander _expander = new();
    private bool _hasStandbyButton;
    private Grid _mainLayout = new();
    private FontImageView _expanderIcon = new();
    public CustomProductsGrid(bool hasStandbyButton = false)
    {
        _hasStandbyButton = hasStandbyButton;
        SetupContainer();
        SetupGrid();
    }

    public DispatchedObservableCollection<MyProductCellViewModel> Products
    {
        get { return (DispatchedObservableCollection<MyProductCellViewModel>)GetValue(ProductsProperty); }
        set { SetValue(ProductsProperty, value); }
    }

    private bool IsExpanded
    {
        // The state lives in the icon: the getter is true only when the rotation is exactly 90,
        // and the setter starts an animated turn to 90 or 0 degrees without waiting for it to
        // finish.
        get => _expanderIcon.Rotation == 90; set => _expanderIcon.RotateTo(value ? 90 : 0);
    }

    private static void OnProductsChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is CustomProductsGrid grid)
        {
            if (oldValue is DispatchedObservableCollection<MyProductCellViewModel> oldCollection)
            {
                // Unhooking the old collection stops it from rebuilding this grid after it has
                // been replaced.
                oldCollection.CollectionChanged -= grid.OnCollectionChanged;
            }

            if (newValue is DispatchedObservableCollection<MyProductCellViewModel> newCollection)
            {
                newCollection.CollectionChanged += grid.OnCollectionChanged;
            }

            grid.SetupGrid();
        }
    }

    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        SetupGrid();
    }

    private void SetupContainer()
    {
        AddRowDefinition(new RowDefinition(GridLength.Star));

        if (!_hasStandbyButton)
        {
            // Without a standby button, a second fixed row that is 24 units taller than the
            // Android bottom bar keeps space free under the expander.
            AddRowDefinition(new RowDefinition(AndroidWindowProperties.BottomBarHeightDP + 24));
        }
        RowSpacing = 0;
        _mainLayout.AddColumnDefinition(new ColumnDefinition(GridLength.Star));
        _mainLayout.AddColumnDefinition(new ColumnDefinition(GridLength.Star));
        _mainLayout.RowSpacing = 8;
        _mainLayout.ColumnSpacing = 8;

        SetupExpander();
    }

    private void SetupGrid()
    {
        var count = Products.Count;
        // Rows and children are both cleared so the body is rebuilt from scratch on every call; an
        // empty collection leaves no rows at all.
        _mainLayout.RowDefinitions.Clear();
        _mainLayout.Clear();
        var row = -1;
        int column = 0;
        for (int index = 0; index < count; index++)
        {
            // Each even index opens a new 80-high row while the column alternates, so 3 products
            // land at (row 0, col 0), (0, 1) and (1, 0) across two rows.
            if (index % 2 == 0)
            {
                _mainLayout.RowDefinitions.Add(new RowDefinition { Height = 80 });
                row++;
            }
            var container = SetupCell();
            // The view model goes on the wrapper, and the inner action cell inherits it as its
            // binding context.
            container.BindingContext = Products[index];
            _mainLayout.AddWithSpan(container, row, column);
            column = column == 0 ? 1 : 0;
        }
    }
    private void SetupExpander()
    {
        _expander.Content = _mainLayout;
        // The icon has not been rotated yet at this point, so this reads false and the expander
        // starts collapsed.
        _expander.IsExpanded = IsExpanded;
        // On each header tap the command copies the expander's new state onto the icon rotation.
        _expander.Command = new CommunityToolkit.Mvvm.Input.RelayCommand(SetExpandIcon);
        var expanderLabel = new H5Label()
        {
            Text = FeatureResources.GeneralBluetoothOffline
        };
        _expanderIcon.FontImage = FontImageEnum.ArrowRight;
        // The icon ignores touches so that taps on it fall through to the header and still toggle
        // the expander.
        _expanderIcon.InputTransparent = true;
        _expanderIcon.VerticalOptions = LayoutOptions.Start;
        var view = new Grid()
        {
            Padding = new Thickness(0, 12, 0, 0),
            HeightRequest = 48,
            VerticalOptions = LayoutOptions.Start,
            ColumnSpacing = 0,
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(24)
            }
        };
        view.Add(expanderLabel, 0, 0);
        view.Add(_expanderIcon, 1, 0);

        view.SetDescription(FeatureResources.GeneralBluetoothOffline);
        // Android accessibility action toggles the expander, using the expander state as the current
        // value, and turns the icon to match.
        view.SetAndroidAction(() =>
        {
            _expander.IsExpanded = !_expander.IsExpanded;
            SetExpandIcon();
        });
        _expander.Header = view;
        // The expander fills row 0 of the outer grid, the star row.
        this.AddWithSpan(_expander, 0, 0);
    }

    private ContentView SetupCell()
    {
        return new ContentView
        {
            Content = new MyProductActionCell(),
        };
    }

    private void SetExpandIcon()
    {
        IsExpanded = _expander.IsExpanded;
    }
}
