/*
 * Resolves which product type is being set up and records it in the setup parameters as the setup
 * category and the active type. A known type from a network-discovered product is used directly.
 * Otherwise a BLE scan looks for a matching non-case product, wraps it according to the current
 * category, and maps it to a type. A failed or unknown match sets the error text and throws. For
 * products outside the Bluetooth group, unexpected errors are only logged, and the task then
 * finishes without choosing a type.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPlatforms.Ble;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Strings;
using OneApp.Utilities.Factories;
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Models.Common;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// Works out the concrete product type, preferring a network-discovered product and otherwise
/// scanning BLE for up to 20 seconds.
/// </summary>
public class DiscoverProductTypeTask(IProductLocator productLocator, IBlePortableAudioFactory blePortableAudioFactory, IBleConnectedAudioFactory bleConnectedAudioFactory, ITinyMessengerHub messengerHub, 
                                     IDialogService dialogService, IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    readonly IProductLocator _productLocator = productLocator;
    readonly IBlePortableAudioFactory _blePortableAudioFactory = blePortableAudioFactory;
    readonly IBleConnectedAudioFactory _bleConnectedAudioFactory = bleConnectedAudioFactory;
    readonly ITinyMessengerHub _messengerHub = messengerHub;
    readonly IDialogService _dialogService = dialogService;
    /// <summary>
    /// Passed to the BLE search together with the caller's token, so the scan ends at 20 seconds or
    /// on cancellation, whichever comes first.
    /// </summary>
    readonly TimeSpan _discoveryTimeout = TimeSpan.FromSeconds(20);

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // Read before the try because the first catch filter checks its group; a null parameters
        // object therefore fails here, outside the catches, and publishes no notification.
        var productSetup = parameters.ProductSetup;

        try
        {
            ProgressMessage = new MessageBlock(string.Format(FeatureResources.ProductSetupFindProductLookingFor, productSetup.DisplayName));
                       
            var discoveredProductType = ProductTypeFactory.GetProductTypeByDiscoveredProduct(parameters.DiscoveredProduct);

            // A network-discovered product with a known type settles the setup path with no BLE
            // scan.
            if (discoveredProductType != ProductType.Unknown)
            {
                parameters.SetupCategory = discoveredProductType.Setup.SingleTypeSetupCategory;
                productSetup.SetActiveType(discoveredProductType);
                return;
            }

            // Charging cases are excluded so a case advertising nearby is never taken for the
            // product itself.
            var blePredicate = new Predicate<IBleProduct>(d => !d.IsCase() && productSetup.MatchesOnBleNameOrNumber(d.OptionalAdvertisedProductType, d.BleAdvertisedTypeNumber, d.BLEName));
            // A null result means nothing matched before the timeout, and control falls through to
            // the failure path below.
            var foundProduct = await _productLocator.FindBleProductAsync(blePredicate, _discoveryTimeout, cancellationToken);

            if (foundProduct != null)
            {
                Logger.Info($"Found matching BLE product: {foundProduct.BLEName}");

                try
                {
                    // Which wrapper is built depends on the category chosen before this task; it
                    // is replaced by the found type's category below.
                    if (parameters.SetupCategory == SetupCategory.BlePortableAudioSetup)
                    {
                        // Only the wrapper for the current category is filled in; any other
                        // category, such as a non-BLE one, builds no wrapper but still resolves
                        // the type below.
                        parameters.BlePortableAudioProduct = _blePortableAudioFactory.Create(foundProduct);
                    }
                    else if (parameters.SetupCategory is SetupCategory.BleConnectedAudioSetup or SetupCategory.BleConnectedAudioUpdate)
                    {
                        parameters.BleConnectedAudioProduct = _bleConnectedAudioFactory.Create(foundProduct);
                        parameters.SetupProduct = new Models.ProductSetup.SetupProduct(parameters.BleConnectedAudioProduct, _messengerHub, _dialogService);                           
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failed to create BLE product");                        
                    // Wrapping the error as a SetupTaskException makes the first catch filter skip
                    // it, so wrapper failures always reach the notification catch, whatever the
                    // product group.
                    throw new SetupTaskException("Failed to create BLE product", ex);
                }

                Logger.Info($"Finding product type from name {foundProduct.FriendlyName} or typenumber {foundProduct.BleAdvertisedTypeNumber}");
                
                // The type comes from the scanned BLE product itself, not from the wrapper built
                // above.
                var productType = ProductTypeFactory.GetProductTypeByBleProduct(foundProduct);

                // A BLE match that maps to no known category stops setup rather than guessing a
                // path.
                if (productType.ProductCategory == Core.Models.Product.ProductCategory.Unknown)
                {
                    throw new SetupTaskException("Unknown product");
                }

                // For example, a product found while the category was BleConnectedAudioUpdate ends
                // with the category its own type declares, so later tasks follow the found type's
                // path.
                parameters.SetupCategory = productType.Setup.SingleTypeSetupCategory;
                productSetup.SetActiveType(productType);
                return;
            }

            Logger.Info("Failed to find matching BLE product");
            ErrorMessage = SetupErrorMessageFactory.BluetoothErrorMessagesFactory.ConstructBluetoothDiscoveryFailed(productSetup.DisplayName);
            // Reaches the last catch below, which shows the failure notification and rethrows.
            throw new SetupTaskException($"Failed to find product of type {productSetup}");
        }
        catch (Exception ex) when (ex is not SetupTaskException && productSetup.Group != ProductGroup.Bluetooth)
        {    
                // Reached only for errors other than SetupTaskException on products outside the
                // Bluetooth group, such as a BLE search failure. The error is swallowed and the
                // task completes normally, with no category or active type set here.
                Logger.Warn(ex, "Failed finding product using BLE");
        }
        catch (Exception ex)
        {
            // Catches every SetupTaskException and any error for Bluetooth-group products. The
            // generic failure notification is published, then the bare throw rethrows the original
            // exception with its stack trace.
            Logger.Error(ex, $"Failed during discovery: {ex.Message}");
            _messengerHub.Publish(new NotificationMessage(FeatureResources.DiscoverDialogErrorText, NotificationType.Failure));
            throw;
        }
    }
}
