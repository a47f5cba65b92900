/*
 * Shows a product support guide page whose footer button starts Bluetooth pairing on the selected
 * product. The base initialization runs first and loads the guide. This class then resolves the
 * live product from the same navigation parameter. If the guide has a note, that note replaces the
 * default explanation text. Pressing the button waits for pairing, goes back one page and shows a
 * success or error notification based on the pairing result.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Support;

public class ProductSupportBluetoothPairingContentPageModel : ProductSupportContentPageModel
{
    /// <summary>
    /// The services are wrapped in Lazy and are only created on first use, through the private
    /// properties further down.
    /// </summary>
    private Lazy<IProductList> _productList;
    private Lazy<INotificationManager> _notificationManager;
    private Lazy<INavigationService> _navigationService;

    private IProduct _product;
    /// <summary>
    /// Holds the resource default until initialization finds a non-empty guide note.
    /// </summary>
    private string _startBTPairingExplanationText = FeatureResources.ProductGuideStartBlueoothPairingExplanationText;
    public string StartBTPairingText { get; } = FeatureResources.ProductGuideStartBlueoothPairing;

    public ProductSupportBluetoothPairingContentPageModel(
        Lazy<IBrowserService> browserService,
        Lazy<IProductList> productList,
        Lazy<INotificationManager> notificationManager,
        Lazy<INavigationService> navigationService)
        : base(browserService)
    {
        _productList = productList;
        _notificationManager = notificationManager;
        _navigationService = navigationService;

        // initialize
        StartBluetoothPairingCommand = new RelayCommand(StartBluetoothPairing);
        // The command must be assigned before this call, or the footer would be handed a null
        // command.
        FooterViewModel.UsePrimaryButton(StartBTPairingText, StartBluetoothPairingCommand);
    }

    public RelayCommand StartBluetoothPairingCommand { get; }

    public string StartBTPairingExplanationText
    {
        get => _startBTPairingExplanationText;
        private set => Set(ref _startBTPairingExplanationText, value);
    }

    private IProductList ProductList => _productList.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Runs first because it assigns ProductGuide, which the note check below reads.
        await base.OnViewInitializedAsync(parameters);

        // The product parameter is required and holds ProductInfo serialized as JSON.
        var productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductParameterKey]);

        // A JSON null gives a null productInfo, so a null JabberId is passed on. When no product
        // resolves, _product stays null and the pairing button does nothing.
        _product = ProductList.ResolveByJabberId(productInfo?.JabberId);

        // HACK: use external property to see if it is set or not.
        if (!string.IsNullOrEmpty(ProductGuide.NoteBody))
        {
            StartBTPairingExplanationText = ProductGuide.NoteBody;
        }
    }

    private async void StartBluetoothPairing()
    {
        if (_product is not null)
        {
            // Pairing is awaited before navigation, so the page stays visible while the request
            // runs.
            var success = await _product.BluetoothPairing.StartPairingAsync();
            // Pops only this page, then the notification is shown on the page underneath.
            NavigationService.GoBack(1);
            NotificationManager.ShowNotification(success ?
                new NotificationMessage(FeatureResources.PairedDevicesPairingStarted) :
                new NotificationMessage(FeatureResources.GeneralSomethingWentWrong, NotificationType.Error));
        }
    }
}
