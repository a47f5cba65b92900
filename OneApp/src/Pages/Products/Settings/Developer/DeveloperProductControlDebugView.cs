/*
 * A floating debug panel that is added to a page only in Debug builds and shows the selected
 * product's name, its serial and, for earbud products, leader info. InjectMe builds the panel and
 * places it in a Grid or a StackLayout. The constructor builds a label and three buttons, then
 * hooks up listeners. Every change of the selected product rebinds the connection and battery
 * listeners to the new product. Connection, battery and selection events all redraw the whole
 * label text. The buttons open the BLE device or discovery pages, or show a sheet of actions that
 * each trigger one dialog.
 */
using System.Text;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Extensions;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems;
using ActionCell = OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Developer.Bluetooth.BleHelpers;

namespace OneApp.Pages.Products.Settings.Developer;

public class DeveloperProductControlDebugView : ContentView
{
    private readonly StackLayout _rootStack;
    private readonly B21Label _productNameLabel;
    private readonly IProductManager _productManager;
    /// <summary>
    /// Subscription to the current product's connection-change stream, replaced each time listeners
    /// are rebound to a new product.
    /// </summary>
    private IDisposable? _connectionChangedSubscription;

    /// <summary>
    /// Private, so InjectMe is the only way to create the panel. Order matters: _rootStack must be
    /// the Content before CreateLabel and CreateButton add children to it, and the label is created
    /// first so it sits above the buttons.
    /// </summary>
    private DeveloperProductControlDebugView()
    {
        _productManager = ServiceHelper.GetService<IProductManager>();
        BackgroundColor = Colors.Orange;
        VerticalOptions = LayoutOptions.Start;
        HorizontalOptions = LayoutOptions.Start;
        // Fixed 200x200 box, 40% opaque and pushed 48 units down from the top.
        WidthRequest = 200;
        HeightRequest = 200;
        Margin = new Thickness(0, 48, 0, 0);
        Opacity = 0.4;
        _rootStack = new StackLayout { VerticalOptions = LayoutOptions.Start, HorizontalOptions = LayoutOptions.End };
        Content = _rootStack;
        _productNameLabel = CreateLabel();
        CreateButton("product info", new Command(GoToDebugInfo));
        CreateButton("discovery", new Command(GoToProductDiscovery));
        CreateButton("debug action", new Command(PerformActionForDeveloper));
        // Draws the text once up front, because no event has fired yet; it needs
        // _productNameLabel, so it must run after CreateLabel.
        UpdateProductInfoText();
        HandleEventChangesForSelectedProduct();
        _productManager.SelectedProductChanged += OnSelectedProductChanged;
    }

    /// <summary>
    /// Returns without adding anything outside Debug builds. Containers that are neither a Grid nor
    /// a StackLayout are also ignored.
    /// </summary>
    public static void InjectMe(View container)
    {
        if (StaticBuildTypeManager.CurrentBuildType != BuildTypes.Debug)
        {
            return;
        }

        if (container is Grid grid)
        {
            var DeveloperProductControlDebugView = new DeveloperProductControlDebugView();
            DeveloperProductControlDebugView.HorizontalOptions = LayoutOptions.Start;
            DeveloperProductControlDebugView.VerticalOptions = LayoutOptions.Start;
            grid.Children.Add(DeveloperProductControlDebugView);
            // Spans every defined column and row so the panel can sit anywhere over the grid. For
            // example, a grid with 3 columns gives a span of 3, and a grid with null or empty
            // ColumnDefinitions gives 1.
            Grid.SetColumnSpan(DeveloperProductControlDebugView,
                grid.ColumnDefinitions?.Count > 0 ? grid.ColumnDefinitions.Count : 1);
            Grid.SetRowSpan(DeveloperProductControlDebugView,
                grid.RowDefinitions?.Count > 0 ? grid.RowDefinitions.Count : 1);
        }
        else if (container is StackLayout stackLayout)
        {
            var DeveloperProductControlDebugView = new DeveloperProductControlDebugView();
            DeveloperProductControlDebugView.HorizontalOptions = LayoutOptions.Start;
            DeveloperProductControlDebugView.VerticalOptions = LayoutOptions.Start;
            stackLayout.Add(DeveloperProductControlDebugView);
        }
    }

    private void HandleEventChangesForSelectedProduct()
    {
        // With no selected product it returns at once, and any earlier subscription and battery
        // handler stay as they were.
        if (_productManager.SelectedProduct == null) return;

        // Disposing the old subscription first keeps only one connection listener active.
        _connectionChangedSubscription?.Dispose();
        _connectionChangedSubscription = null;
        _connectionChangedSubscription = _productManager.SelectedProduct.ConnectionManager.ListenForConnectionChanges()
            .Subscribe(OnConnectionStateChanged);

        // Removing the handler before adding it means repeated calls for the same product attach
        // it only once.
        _productManager.SelectedProduct.BatteryManager.BatteryChanged -= OnBatteryChanged;
        _productManager.SelectedProduct.BatteryManager.BatteryChanged += OnBatteryChanged;
    }

    private void OnSelectedProductChanged(object sender, Core.Events.EventArg<IProduct> e)
    {
        HandleEventChangesForSelectedProduct();
        UpdateProductInfoText();
    }

    private void UpdateProductInfoText()
    {
        // Falls back from FriendlyName to ServiceName to "no name". The ?? operator only skips
        // null, so an empty FriendlyName is kept.
        var labelText
            = _productManager.SelectedProduct?.FriendlyName
              ?? _productManager.SelectedProduct?.ServiceName
              ?? "no name";
        var serialText = _productManager.SelectedProduct?.ProductInfo?.Serial ?? "no serial";

        var info = new StringBuilder()
            .AppendLine($"nme:{labelText}")
            .AppendLine($"snr:{serialText}");

        // Comparing with true turns a null result (no selected product) into false.
        if (_productManager.SelectedProduct?.IsEarbudProduct() == true)
        {
            var leaderState = DeveloperBleProductInfoPoller.GetLeaderInfo(_productManager.SelectedProduct);
            info.AppendLine($"lead:{leaderState}");
        }

        _productNameLabel.Text = info.ToString();
    }

    /// <summary>
    /// The connection flag is ignored; any change just redraws the full text.
    /// </summary>
    private void OnConnectionStateChanged(bool isConnected)
    {
        UpdateProductInfoText();
    }

    private void OnBatteryChanged(object? sender, Core.Models.Product.Battery.ProductBatteryInfo e)
    {
        UpdateProductInfoText();
    }

    private void GoToDebugInfo()
    {
        var navigationService = ServiceHelper.GetService<INavigationService>();
        // With no selected product, the null-conditional chain passes null as the id.
        navigationService.Developer.NavigateToBleDevicePage(_productManager.SelectedProduct?.ProductInfo.JabberId);
    }

    private void GoToProductDiscovery()
    {
        var navigationService = ServiceHelper.GetService<INavigationService>();
        navigationService.Developer.NavigateToBleDiscoveryPage();
    }

    /// <summary>
    /// async void because it runs as a Command callback. The product values are read once when the
    /// sheet opens, and each action uses those captured values, not the selection at the time it is
    /// tapped.
    /// </summary>
    private async void PerformActionForDeveloper()
    {
        var sheetManager = ServiceHelper.GetService<Interfaces.ISheetManager>();
        var dialogManager = ServiceHelper.GetService<Interfaces.IDialogManager>();
        var syrotecDialogManager = ServiceHelper.GetService<ISyrotecDialogManager>();
        var productName = _productManager.SelectedProduct.GetProductNameOrDefault(false);
        // The true flag selects the case name, which the case variant of the on-account
        // notification below receives.
        var productCaseName = _productManager.SelectedProduct.GetProductNameOrDefault(true);
        var productType = _productManager.SelectedProduct?.ProductType;
        var serial = _productManager.SelectedProduct?.ProductInfo?.Serial ?? "no serial";
        const string title = "test";
        const string subtitle = "test";

        var actions = new List<ActionCell.ActionCellBaseViewModel>();

        actions.Add(new ActionCell.CommandActionCellViewModel("power on case (fts)", new Command(async () =>
        {
            await syrotecDialogManager.DisplayPowerOnCaseDialogAsync(productName!, productType);
        })));

        actions.Add(new ActionCell.CommandActionCellViewModel(
            "Any connection issues when on account (product)",
            new Command(async () =>
            {
                var result =
                    await syrotecDialogManager.NotifyBluetoothPairingMissingOrNotWorkingWhenOnAccountAsync(
                        productType,
                        serial, productName!, false);
                // The cooldown dialog appears only on failure with a result present. A
                // RemainingCooldown of 90.5 seconds shows as "Cooldown=90.5sec", since
                // TotalSeconds is a double.
                if (result.IsSuccess == false && result.Result != null)
                {
                    var displayTitle = "Cannot show dialog";
                    var viewModel = new HeroDialogViewModel(displayTitle,
                        $"Cooldown={result.Result.RemainingCooldown.TotalSeconds}sec");
                    await dialogManager.DisplayHeroNofiticationAsDialogAsync(viewModel);
                }
            })));

        actions.Add(new ActionCell.CommandActionCellViewModel(
            "Any connection issues when on account (case)",
            new Command(async () =>
            {
                var result =
                    await syrotecDialogManager.NotifyBluetoothPairingMissingOrNotWorkingWhenOnAccountAsync(
                        productType,
                        serial, productCaseName!, true);
                if (result.IsSuccess == false && result.Result != null)
                {
                    var displayTitle = "Cannot show dialog";
                    var viewModel = new HeroDialogViewModel(displayTitle,
                        $"Cooldown={result.Result.RemainingCooldown.TotalSeconds}sec");
                    await dialogManager.DisplayHeroNofiticationAsDialogAsync(viewModel);
                }
            })));

        actions.Add(new ActionCell.CommandActionCellViewModel("missing service fts (only DE16)", new Command(async () =>
        {
            await syrotecDialogManager.NotifyMissingControlServiceDuringFtsAsync(productType);
        })));

        actions.Add(new ActionCell.CommandActionCellViewModel(
            "invalid key during fts (factory reset) (product)",
            new Command(async () =>
            {
                await syrotecDialogManager.DisplayInvalidProductPairingDuringFtsDialogAsync(productType,
                    productName!, false);
            })));

        actions.Add(new ActionCell.CommandActionCellViewModel(
            "invalid key during fts (factory reset) (case)",
            new Command(async () =>
            {
                await syrotecDialogManager.DisplayInvalidProductPairingDuringFtsDialogAsync(productType,
                    productName!, true);
            })));

        // The sheet lists the actions in the order they were added.
        var model = new ListSheetModel(title, subtitle, actions);
        await sheetManager.DisplayListSheetAsync(model);
    }

    private B21Label CreateLabel()
    {
        // MaxLines 5 leaves room for the two or three info lines.
        var fontSizeLabel = new B21Label { MaxLines = 5 };
        _rootStack.Children.Add(fontSizeLabel);
        return fontSizeLabel;
    }

    /// <summary>
    /// Buttons stack below the label in the order they are created.
    /// </summary>
    private Button CreateButton(string title, Command command)
    {
        var button = new Button { Text = title, Command = command };
        _rootStack.Children.Add(button);
        return button;
    }
}
