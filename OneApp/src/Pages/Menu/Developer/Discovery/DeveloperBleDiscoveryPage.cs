/*
 * Builds a developer page for Bluetooth LE discovery entirely in code. A seven-row grid stacks a
 * filter area (switch and search entry), the list of found devices, a scanning status banner, a
 * scrollable text of connected devices and three action buttons. Most displayed values come from
 * bindings that name view-model properties but set no source, so they resolve against the page's
 * inherited binding context. The three buttons instead receive their own button view models
 * through AttachViewModel. A nested converter turns each listed device into its manufacturer data
 * text.
 */
using System.Globalization;
using OneApp.Controls.Views.Buttons;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.PageModels.Menu.Developer.Discovery;
using OneApp.SharedPlatforms.Extensions;

namespace OneApp.Pages.Menu.Developer.Discovery;

public class DeveloperBleDiscoveryPage : BasePage
{
    /// <summary>
    /// Read only inside nameof to produce binding paths; the bindings themselves do not reference
    /// this instance.
    /// </summary>
    private readonly DeveloperBleDiscoveryPageViewModel _viewModel;
    /// <summary>
    /// Kept as a field so the safe-area override can change its margin after construction.
    /// </summary>
    private readonly Grid _rootGrid;

    public DeveloperBleDiscoveryPage(DeveloperBleDiscoveryPageViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        
        // Only row 1 is Star, so the device list takes whatever height the six Auto rows leave.
        // The row indices used in the Add calls below must match this order.
        _rootGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Star },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
            }
        };
        Content = _rootGrid;

        var topPart = CreateTopPart();
        // Grid.Add takes column then row, so this places the view in column 0, row 0.
        _rootGrid.Add(topPart, 0, 0);
        
        var listView = CreateListView();
        _rootGrid.Add(listView, 0, 1);
        
        var scanningStatusView = CreateScanningStatusView();
        _rootGrid.Add(scanningStatusView, 0, 2);
        
        var connectedDevicesView = CreateConnectedDevicesView();
        _rootGrid.Add(connectedDevicesView, 0, 3);
        
        // Each button's text and command come from the attached view model, not from this page.
        var clearConnectionPoolButton = new SmallPrimaryButton();
        clearConnectionPoolButton.AttachViewModel(viewModel.ClearConnectionPoolButtonViewModel);
        _rootGrid.Add(clearConnectionPoolButton, 0, 4);
        
        var clearDiscoveryManagerButton = new SmallPrimaryButton();
        clearDiscoveryManagerButton.AttachViewModel(viewModel.ClearDiscoveryManagerButtonViewModel);
        _rootGrid.Add(clearDiscoveryManagerButton, 0, 5);

        var disconnectAllProductsButton = new SmallPrimaryButton();
        disconnectAllProductsButton.AttachViewModel(viewModel.DisconnectAllProductsButtonViewModel);
        _rootGrid.Add(disconnectAllProductsButton, 0, 6);
    }

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);
        
        // Places the grid below both the status area and the navigation bar: a top inset of 47 and
        // a bar height of 44 give a top margin of 91, while the sides and bottom stay at 16.
        _rootGrid.Margin = new Thickness(
            left: 16,
            top: safeAreaInsets.Top + navigationBarHeight,
            right: 16,
            bottom: 16
        );
    }
    
    private View CreateTopPart()
    {
        var container = new StackLayout();

        var includeExistingSwitch = new Switch
        {
            VerticalOptions = LayoutOptions.Center
        };
        // Switch.IsToggled binds two-way by default, so flipping the switch writes
        // IncludeExistingDiscoveries back to the view model.
        includeExistingSwitch.SetBinding(Switch.IsToggledProperty, nameof(_viewModel.IncludeExistingDiscoveries));

        var stackLayout = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Children =
            {
                includeExistingSwitch,
                new Label()
                {
                    Text = "Include existing discoveries",
                    VerticalOptions = LayoutOptions.Center,
                    Margin = new Thickness(horizontalSize: 16, verticalSize: 0)
                }
            }
        };
        container.Children.Add(stackLayout);
        
        var entry = new Entry();
        // Entry.Text also binds two-way by default, so every keystroke updates SearchText.
        entry.SetBinding(Entry.TextProperty, nameof(_viewModel.SearchText));
        container.Children.Add(entry);

        return container;
    }

    private View CreateListView()
    {
        // Uneven rows let each cell take the height of its two stacked labels.
        var listView = new ListView
        {
            HasUnevenRows = true,
            ItemTemplate = new DataTemplate(() =>
            {
                var nameLabel = new Label()
                {
                    FontAttributes = FontAttributes.Bold,
                };
                nameLabel.SetBinding(Label.TextProperty, nameof(IDevice.Name));

                var manufacturerLabel = new Label();
                // The "." path binds the whole item, so the converter receives the IDevice itself
                // rather than one of its properties.
                manufacturerLabel.SetBinding(Label.TextProperty, ".",
                    converter: new ManufacturerConverter());

                var contentView = new StackLayout()
                {
                    Margin = 16,
                    Children =
                    {
                        nameLabel,
                        manufacturerLabel,
                    }
                };
                return new ViewCell { View = contentView };
            }),
        };
        listView.SetBinding(ListView.ItemsSourceProperty, nameof(_viewModel.FoundDevicesToDisplay));

        return listView;
    }
    
    private View CreateScanningStatusView()
    {
        var scanningLabel = new Label
        {
            Margin = new Thickness(horizontalSize: 16, verticalSize: 0),
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 16,
            TextColor = Colors.White
        };
        scanningLabel.SetBinding(Label.TextProperty, nameof(_viewModel.ScanningText));

        // Both children share the grid's single cell, so the label draws on top of the teal
        // rounded box, giving a fixed 40-unit banner.
        var grid = new Grid
        {
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            HeightRequest = 40,
            Children =
            {
                new BoxView
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    CornerRadius = 10,
                    BackgroundColor = Colors.Teal
                },
                scanningLabel,
            },
        };

        return grid;
    }
    
    private View CreateConnectedDevicesView()
    {
        // The fixed 280 height keeps a long device list from growing the Auto row; longer text
        // scrolls inside instead.
        var scrollView = new ScrollView()
        {
            HeightRequest = 280,
        };

        var connectedDevicesLabel = new Label();
        connectedDevicesLabel.SetBinding(Label.TextProperty, nameof(_viewModel.ConnectedDevicesAsString));

        var container = new StackLayout
        {
            Children =
            {
                new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    Text = "Devices:"
                },
                connectedDevicesLabel
            }
        };
        scrollView.Content = container;

        return scrollView;
    }
    
    /// <summary>
    /// One-way converter for the manufacturer label. ConvertBack throws because a label never
    /// writes its value back.
    /// </summary>
    private class ManufacturerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not an IDevice, including null, is returned unchanged.
            if (value is IDevice device)
            {
                return device.GetManufacturerDataAsText();
            }
            
            return value;   
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
