/*
 * Finds the products the current product can stereo pair with, and carries out a pairing.
 * GetCompatibleProducts chooses one of three filters over the app's product list from the current
 * product's type, removes the current product by physical address, and wraps each match in a view
 * model. InitiatePairingAsync takes one of those view models and asks the stereo pairing manager
 * to pair it with the current product. It then shows a success or failure notification, and on
 * success raises a per-type pairing count kept in stored preferences and publishes an analytics
 * message carrying that count.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.ViewModels.Product.StereoPairing;
using OneApp.Utilities.Extensions;

namespace OneApp.Helpers.Product;

public class PortableStereoPairHelper
{
    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IStereoPairingManager _stereoPairingManager;
    /// <summary>
    /// The product the user is pairing from; its type selects the candidate filter, and its address
    /// excludes it from its own candidates.
    /// </summary>
    private readonly IProduct _product;

    public PortableStereoPairHelper(
        IAppManagers appManagers, 
        IAppServices appServices, 
        IProduct product,
        ITinyMessengerHub tinyMessengerHub,
        IStereoPairingManager stereoPairingManager
        )
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _product = product;
        _tinyMessengerHub = tinyMessengerHub;
        _stereoPairingManager = stereoPairingManager;
    }

    /// <summary>
    /// If the current product is not an IPortableProduct, the method returns without pairing or
    /// showing any notification. A null result from the manager counts as failure, and only a
    /// non-null result updates analytics.
    /// </summary>
    public async Task InitiatePairingAsync(PortableStereoProductViewModel toPairProduct)
    {
        if (_product is IPortableProduct first)
        {
            var pairedProduct = await _stereoPairingManager.PairDeluxeProductsAsync(first, toPairProduct.Product, toPairProduct.SelectedChannelSetting);

            if (pairedProduct != null)
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.StereoPairingSuccess, NotificationType.Success));
                SendAndUpdatePairedAnalytics();
            }
            else
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.StereoPairingFailedPairingTitle, NotificationType.Failed));
            }
        }
    }

    public List<PortableStereoProductViewModel> GetCompatibleProducts()
    {
        var compatibleProducts = new List<IProduct>();
        
        // Both group checks run on the current product, and the first group wins if it matches.
        // Candidates in either group are matched on group membership alone, while the fallback
        // needs the exact same product type and an IsConnected product.
        var staticPairableProducts = CanProductPairWithOtherA1Gen(_product);
        var ralvinexLitMixed = CanProductPairWithOtherVersionsOfRalvinexLit(_product);
        if (staticPairableProducts)
        {
            compatibleProducts = _appManagers.ProductList.Products.Where(CanProductPairWithOtherA1Gen).ToList();
        }
        else if (ralvinexLitMixed)
        {
            compatibleProducts = _appManagers.ProductList.Products.Where(CanProductPairWithOtherVersionsOfRalvinexLit).ToList();
        }
        else
        {
            compatibleProducts = _appManagers.ProductList.Products.Where(product => product.ProductType.Equals(_product.ProductType) && product.IsConnected).ToList();
        }

        // The current product always passes its own filter, so it is removed by comparing physical
        // addresses.
        var output = new List<IProduct>(compatibleProducts.Where(product => product.PhysicalAddress != _product.PhysicalAddress));

        var viewModels = new List<PortableStereoProductViewModel>();

        foreach (var product in output)
        {
            viewModels.Add(new PortableStereoProductViewModel(product));
        }

        return viewModels;
    }

    private bool CanProductPairWithOtherA1Gen(IProduct selectedProduct)
    {
        return selectedProduct.ProductType.Equals(ProductTypeFactory.AllProducts.DP9) || selectedProduct.ProductType.Equals(ProductTypeFactory.AllProducts.DP8);
    }

    private bool CanProductPairWithOtherVersionsOfRalvinexLit(IProduct product)
    {
        return product.ProductType.Equals(ProductTypeFactory.AllProducts.Beolit20) || product.ProductType.Equals(ProductTypeFactory.AllProducts.Beolit17);
    }

    private void SendAndUpdatePairedAnalytics()
    {
        const string stereoPairingAnalyticsKey = "StereoPairingAnalytics";
        var productTypeName = _product.ProductType.DisplayName;

        // An empty dictionary is the default when nothing is stored yet. For example, if stored
        // counts hold 2 for this display name, 3 is saved and published; a first pairing stores
        // and publishes 1.
        var stereoPairingAnalyticsDictionary =  _appServices.Storage.LoadAndDeserializePreference(stereoPairingAnalyticsKey, new Dictionary<string, int>());
        var amountOfTimesPairedWithProduct = stereoPairingAnalyticsDictionary.GetOrDefault(productTypeName, 0);
        amountOfTimesPairedWithProduct++;
        stereoPairingAnalyticsDictionary[productTypeName] = amountOfTimesPairedWithProduct;
        _appServices.Storage.SerializeAndSavePreference(stereoPairingAnalyticsKey, stereoPairingAnalyticsDictionary);
        
        // The published count is the updated value, so it matches what was just saved.
        _tinyMessengerHub.Publish(StereoPairingAnalyticsMessageBase.CreatePaired(_product.ProductInfo, amountOfTimesPairedWithProduct));
    }
}
