/*
 * Searches for the product described by parameters.ProductSetup and records what it finds in the
 * setup parameters. A BLE search runs in parallel with a Bonjour search by type number, which is
 * added only for products outside the Bluetooth group. Each search has 15 seconds, and the first
 * non-null result wins. The result is sorted by its runtime type into the portable-audio,
 * connected-audio or discovered-product slot. When no search finds anything, a group-specific
 * error message is set and a SetupTaskException is thrown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using System;
using OneApp.Utilities.Threading;
using OneApp.Core.Models.Product.Capability;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class FindProductTask(IProductLocator productLocator, ITinyMessengerHub tinyMessenger, IDialogService dialogService, IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("FindProductTask");
    private readonly IProductLocator _productLocator = productLocator;
    private readonly ITinyMessengerHub _tinyMessenger = tinyMessenger;
    private readonly IDialogService _dialogService = dialogService;

    protected override async Task OnExecuteAsync(OneApp.Application.Models.ProductSetup.SetupParameters parameters, OneApp.Application.Models.ProductSetup.SetupExecutionContext executionContext, System.Threading.CancellationToken cancellationToken = default)
    {
        ProgressMessage = new MessageBlock(string.Format(FeatureResources.ProductSetupFindProductLookingFor, parameters.ProductSetup?.DisplayName));

        // A null result comes only from a null ProductSetup. A setup whose searches all find
        // nothing throws instead of returning.
        var product = await GetFoundProductAsync(parameters.ProductSetup);
        if (product == null)
        {
            _logger.Warn("Found product is null");
            return;
        }
        parameters.DiscoveryMethod = product.DiscoveryMethod;
        
        // Order matters: a product matching more than one of these types is stored only in the
        // first matching slot. A found product that matches none of them leaves only
        // DiscoveryMethod set.
        if (product is IBlePortableAudioProduct blePortableAudioProduct)
        {
            _logger.Info($"Found BLE product: {product.FriendlyName}");
            parameters.BlePortableAudioProduct = blePortableAudioProduct;
        }
        else if (product is IBleConnectedAudioProduct connectedAudioProduct)
        {
            _logger.Info($"Found ConnectedAudio product: {product.FriendlyName}");
            parameters.BleConnectedAudioProduct = connectedAudioProduct;
            // Connected-audio products also get a SetupProduct wrapper, built with the messenger
            // and the dialog service.
            parameters.SetupProduct = new Models.ProductSetup.SetupProduct(connectedAudioProduct,_tinyMessenger,_dialogService);
        }
        else if (product is Core.Models.Product.DiscoveredProduct discoveredProduct)
        {
            _logger.Info($"Found Discovered product: {product.FriendlyName}");
            parameters.DiscoveredProduct = discoveredProduct;
        }
    }

    private async Task<IFoundProduct> GetFoundProductAsync(Core.Models.Product.ProductSetup productSetup)
    {
        if (productSetup == null)
        {
            return null;
        }

        List<Task<IFoundProduct>> tasks = [];
        tasks.Add(_productLocator.FindBleSetupProductsAsync(productSetup, TimeSpan.FromSeconds(15)));

        if (productSetup.Group != ProductGroup.Bluetooth)
        {
            // Bonjour discovery is skipped for the Bluetooth group, so those products are searched
            // for only over BLE.
            tasks.Add(_productLocator.FindBonjourProductAsync(d => productSetup.MatchesOnTypeNumber(d.TypeNumber, d.ProductTypeString), TimeSpan.FromSeconds(15), default));
        }

        while(tasks.Count > 0)
        {
            // Completed tasks are removed one at a time, and a null result just lets the loop wait
            // for the next one. Example: BLE returns null at 3 seconds, Bonjour finds the device
            // at 5 seconds, and the Bonjour result is returned.
            var foundProductTask = await Task.WhenAny(tasks);
            tasks.Remove(foundProductTask);
            var foundProduct = await foundProductTask;
            if (foundProduct != null)
            {
                // The losing searches are not cancelled, because neither was given a token that is
                // ever cancelled. They run until they end on their own, and any exception they
                // raise is logged as a warning instead of going unobserved.
                BackgroundTask.RunNonBlocking(Task.WhenAll(tasks), exc =>
                {
                    _logger.Warn("Failed to complete the remaining product location tasks. Error: " + exc.Message);
                });

                return foundProduct;
            }
        }

        // Reached only when every search returned null. Jalnoro_A5 gets a description that
        // mentions network setup mode, and other non-Bluetooth products get the generic
        // BLE-discovery text.
        if (productSetup.Group == ProductGroup.Bluetooth)
        {
            ErrorMessage = global::OneApp.Utilities.Factories.SetupErrorMessageFactory.BluetoothErrorMessagesFactory.ConstructBluetoothDiscoveryFailed(productSetup.DisplayName);
        }
        else if (productSetup.ProductType == Factories.ProductTypeFactory.AllProducts.Jalnoro_A5)
        {
            var description = $"{FeatureResources.ProductSetupCheckIfOn}{Environment.NewLine}{FeatureResources.ProductSetupBleDiscoverFailedNetworkSetupMode}";
            ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupCannotFind, description);
        }
        else
        {           
            var description = $"{FeatureResources.ProductSetupCheckIfOn}{Environment.NewLine}{FeatureResources.ProductSetupBleDiscoverFailed}";
            ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupCannotFind, description);
        }

        throw new SetupTaskException($"Failed to find product of type {productSetup}");
    }
}
