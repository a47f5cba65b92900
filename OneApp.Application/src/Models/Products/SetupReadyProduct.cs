/*
 * Wraps a discovered product that is ready for setup and offers three actions on it: resolve its
 * color, start setup, or dismiss it. The repository, BLE discovery and setup initializer are held
 * lazily and resolved only when a method first needs them. GoToSetup and Dismiss both raise
 * Dismissed, so listeners get the same event for either choice.
 */
using OneApp.Application.Factories;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Content.Color;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.Utilities.Threading;
using System.Linq;

namespace OneApp.Application.Models.Products;

public class SetupReadyProduct
{
    private readonly IAppManagers _appManagers;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IBleDiscoveryManager> _bleDiscovery;
    private readonly Lazy<IProductSetupInitializer> _productSetupInitializer;

    public SetupReadyProduct(IFoundProduct product, IAppManagers appManagers, Lazy<IRepository> repository, Lazy<IBleDiscoveryManager> bleDiscovery, Lazy<IProductSetupInitializer> productSetupInitializer)
    {
        Product = product;
        _appManagers = appManagers;
        _repository = repository;
        _bleDiscovery = bleDiscovery;
        _productSetupInitializer = productSetupInitializer;
    }

    public string ProductName => Product.FriendlyName ?? string.Empty;
    public ColorMetadata? Color { get; private set; }
    public IFoundProduct Product { get; private set; }

    private IRepository Repository => _repository.Value;
    private IBleDiscoveryManager BleDiscovery => _bleDiscovery.Value;
    private IProductSetupInitializer ProductSetupInitializer => _productSetupInitializer.Value;

    public event EventHandler? Dismissed;

    public async Task DetermineColorAsync()
    {
        // Materials are looked up by serial, so without a serial Color stays as it was.
        if (string.IsNullOrEmpty(Product.Serial))
        {
            return;
        }

        ProductType productType = ProductTypeFactory.GetProductTypeByFoundProduct(Product);
        // Unknown product types are skipped, which leaves Color unchanged.
        if (productType != ProductType.Unknown)
        {
            MaterialInformation materials = await Repository.GetMaterialInformationAsync(Product.Serial, productType.CloudId);
            var colorMetadata = await _appManagers.AssetManager.GetColorAndFetchAssetsAsync(productType, materials);
            // Color is set only when the returned metadata has a non-empty id; otherwise any
            // earlier value is kept.
            if (!string.IsNullOrEmpty(colorMetadata.Id))
            {
                Color = colorMetadata;
            }
        }
    }

    public void GoToSetup()
    {
        // Prefers the BLE-discovered object with the same serial, so setup starts from that
        // instance. The match uses Serial only, and the first match wins.
        var bleProduct = BleDiscovery.AllDiscoveredProducts.FirstOrDefault(x => x.Serial == Product.Serial);
        if (bleProduct != null)
        {
            Product = bleProduct;
        }
        // Setup starts without waiting and passes the current Color. That value is null if
        // DetermineColorAsync has not finished or found no color.
        BackgroundTask.RunNonBlocking(ProductSetupInitializer.InitializeProductSetupAsync(Product, SetupStartType.Manual, Color));
        Dismissed?.Invoke(this, null!);
    }

    public void Dismiss()
    {
        // The serial is recorded with the session manager before listeners are told, and the event
        // carries null arguments.
        _appManagers.SessionManager.DontShowNewProductFor(Product.Serial);
        Dismissed?.Invoke(this, null!);
    }
}
