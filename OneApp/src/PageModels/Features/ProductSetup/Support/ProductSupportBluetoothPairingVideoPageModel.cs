/*
 * Shows a video-based support guide page with a footer button that starts Bluetooth pairing. The
 * constructor sets the button, in upper case, and fills in the fixed explanation note.
 * Initialization resolves the live product from the navigation parameter and then hands off to the
 * base. Pressing the button waits for pairing, goes back two pages and shows the pairing-started
 * notification without looking at the pairing result.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Support;

public class ProductSupportBluetoothPairingVideoPageModel : ProductSupportVideoPageModel
{
    private Lazy<IProductList> _productList;
    private Lazy<INotificationManager> _notificationManager;
    private Lazy<INavigationService> _navigationService;
    private IProduct _product;

    public ProductSupportBluetoothPairingVideoPageModel(Lazy<IProductList> productList,
        Lazy<INotificationManager> notificationManager,
        Lazy<INavigationService> navigationService)
    {
        _productList = productList;
        _notificationManager = notificationManager;
        _navigationService = navigationService;

        FooterViewModel.UseContainer = true;
        // ToUpper uses the current culture, so the button label is upper-cased by that culture's
        // rules.
        FooterViewModel.UsePrimaryButton(FeatureResources.ProductGuideStartBlueoothPairing.ToUpper(), new RelayCommand(StartBluetoothPairing));
        // The note is set at construction, so it exists before any initialization runs.
        NoteText = FeatureResources.ProductGuideStartBlueoothPairingExplanationText;
    }

    private IProductList ProductList => _productList.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductParameterKey]);
        // A null or unknown JabberId leaves _product null, and then the pairing button does
        // nothing.
        _product = ProductList.ResolveByJabberId(productInfo?.JabberId);

        return base.OnViewInitializedAsync(parameters);
    }

    private async void StartBluetoothPairing()
    {
        if (_product is not null)
        {
            await _product.BluetoothPairing.StartPairingAsync();
            // Navigation and the notification happen only after the awaited pairing call returns.
            NavigationService.GoBack(2);
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.PairedDevicesPairingStarted));
        }
    }
}
