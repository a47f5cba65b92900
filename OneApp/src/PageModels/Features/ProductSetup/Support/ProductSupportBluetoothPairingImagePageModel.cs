/*
 * Shows an image-based support guide page with a footer button that starts Bluetooth pairing.
 * Initialization resolves the live product before the base runs, so that one product variant can
 * switch the image type the base uses. Pressing the button waits for pairing, goes back two pages
 * and always shows the pairing-started notification, whatever the pairing call returns. If no
 * product was resolved, the button does nothing.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Strings;

namespace OneApp.PageModels.Features.ProductSetup.Support;

public class ProductSupportBluetoothPairingImagePageModel : ProductSupportImagePageModel
{
    private Lazy<IProductList> _productList;
    private Lazy<INotificationManager> _notificationManager;
    private Lazy<INavigationService> _navigationService;
    private IProduct _product;

    public ProductSupportBluetoothPairingImagePageModel(Lazy<IProductList> productList,
        Lazy<INotificationManager> notificationManager,
        Lazy<INavigationService> navigationService)
    {
        _productList = productList;
        _notificationManager = notificationManager;
        _navigationService = navigationService;

        FooterViewModel.UseContainer = true;
        // The command is created inline and only the footer holds it, so nothing else can bind to
        // it.
        FooterViewModel.UsePrimaryButton(FeatureResources.ProductGuideStartBlueoothPairing, new RelayCommand(StartBluetoothPairing));
    }

    private IProductList ProductList => _productList.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ProductParameterKey]);
        // The product parameter is required. A null product or product type makes the variant
        // check below false.
        _product = ProductList.ResolveByJabberId(productInfo?.JabberId);
        // Only the Belsabex variant overrides the image type; set before the base call so the base
        // sees it.
        if (_product?.ProductType?.Capabilities.PortableAudioCapabilities.BaldwinType == Core.Models.Product.Configurations.BaldwinProductTypesEnum.Belsabex)
        {
            // A Belsabex product gets IMAGE_TYPE_BELSABEX_ALL. Every other product keeps the image
            // type it already had.
            ProductImageType = ProductImageType.IMAGE_TYPE_BELSABEX_ALL;
        }

        // Runs last and returns the base task directly, so the image type set above is already in
        // place.
        return base.OnViewInitializedAsync(parameters);
    }

    private async void StartBluetoothPairing()
    {
        if (_product is not null)
        {
            await _product.BluetoothPairing.StartPairingAsync();
            // Goes back two pages once the awaited pairing call has finished.
            NavigationService.GoBack(2);
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.PairedDevicesPairingStarted));
        }
    }
}
