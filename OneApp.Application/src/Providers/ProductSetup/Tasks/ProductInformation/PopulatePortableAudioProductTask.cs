/*
 * Connects to a portable audio product over BLE during first-time setup and records its product
 * information. The task checks the BLE product, builds initial product info and gets a product
 * from the factory. It then makes up to four connection attempts, showing an error dialog after
 * early failures and disconnecting and pausing between attempts. On failure or cancellation it
 * sets ErrorMessage and throws a SetupTaskException; on success it swaps in the connected
 * product's BLE object and Product. Finally the initial info becomes parameters.ProductInfo, or a
 * read failure is thrown when that info is null.
 */
using OneApp.Core.Models.Exceptions;
using OneApp.Application.Interfaces;
using OneApp.Application.Helpers;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Setup;
using OneApp.Application.Models.ProductSetup;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Factories;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Managers.Dialogs;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.SharedPortableAudio.Connection;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class PopulatePortableAudioProductTask : SetupTask<ProductInfo>
{
    private readonly IProductFactory _productFactory;
    private readonly INavigationService _navigationService;
    private readonly IBackgroundSoftwareUpdateTransferHandler _backgroundTransferHandler;
    private readonly ConnectionErrorHandler _connectionErrorHandler;

    public PopulatePortableAudioProductTask(IProductFactory productFactory, INavigationService navigationService, IAppLoader appLoader, IBackgroundSoftwareUpdateTransferHandler transferHandler, ISyrotecDialogManager syrotecDialogManager)
        : base(appLoader)
    {
        _productFactory = productFactory;
        _navigationService = navigationService;
        _backgroundTransferHandler = transferHandler;
        _connectionErrorHandler = new ConnectionErrorHandler(syrotecDialogManager);
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // The BLE product parameter is checked before the group test below, so every setup that
        // reaches this task goes through this check.
        parameters.BlePortableAudioProduct.ThrowSetupExceptionIfParameterIsNull("BlePortableAudioProduct", "Needed parameter was null for PopulatePortableAudioProductTask");
        var productSetup = parameters.ProductSetup;

        // A null ProductSetup also fails this test, so the task returns without connecting or
        // changing parameters.
        if (productSetup?.Group != ProductGroup.PortableAudio)
        {
            return;
        }

        // Hack to make connection work in setups with Image
        var blePortableAudioProduct = parameters.BlePortableAudioProduct!;
        if (blePortableAudioProduct is null)
        {
            Logger.Error($"blePortableAudioProduct is null in PopulatePortableAudioProductTask product:{parameters.ProductInfo?.FriendlyName}");
        }
        // This info object is handed to the factory and, at the end, stored as
        // parameters.ProductInfo.
        var initialProductInfo = PortableAudioInfoHelper.CreateInitialProductInfo(blePortableAudioProduct, parameters.ProductSetup?.ProductType);

        Unfinished.Maintenance.TODO("For DE16 and H100 we store the product, to avoid recreating it again... We might want to do this for other Portable Products in the future");
        // Syrotec-capable types are stored in the factory's cache; all other types are created
        // uncached, so the product creation step builds them anew.
        var product = blePortableAudioProduct?.ProductType?.Capabilities.TypeCapabilities.SupportsSyrotec == true ? _productFactory.CreateProduct(initialProductInfo) : _productFactory.CreateProduct(initialProductInfo, dontCache: true);

        if (product is ISyrotecProduct)
        {
            // Syrotec products ignore background update requests for the rest of first-time setup,
            // so an update transfer cannot compete with this connection.
            _backgroundTransferHandler.ShouldIgnoreBackgroundUpdateRequestsDuringFTS = true;
        }

        try
        {
            // The connecting text stays as the task's progress message through all attempts.
            ProgressMessage = new MessageBlock(FeatureResources.GeneralConnectingToProduct);

            // Track connection success/failure
            Boolean isConnected = false;

            // Retry connection up to 4 times for all products
            const Int32 maxAttempts = 4;
            // Worst case: attempts 1 to 3 fail and each is followed by a disconnect and a 500 ms
            // pause, then attempt 4 fails with no pause. That adds about 1.5 s of waiting before
            // the failure is thrown.
            for (Int32 attempt = 1; attempt <= maxAttempts; attempt++)
            {
                // Connection attempt
                try
                {
                    Logger.Info($"Attempt {attempt} to connect to BLE product: {blePortableAudioProduct?.FriendlyName}");
                    
                    // This connection is the point where BLE is really used. On failures there may be OperationCanceled Exception in these methods
                    var connectionResult = await PortableProductConnectionExecutor.ConnectToProductAsync(product, blePortableAudioProduct!, cancellationToken);

                    // Update flag as the extension method tries to connect up to 3 times as well
                    isConnected = connectionResult.IsConnected;
                    if (!isConnected)
                    {
                        Logger.Info($"Failed connecting to product; connectionResultIfAny={connectionResult.ConnectionResult}");

                        // Attempt to handle FTS error via dialog - but only if we haven't exhausted all retries
                        if (attempt < maxAttempts)
                        {
                            // Only a connection result that reports failure reaches this dialog;
                            // an exception from the connect call skips it, and the last attempt
                            // never shows it.
                            await _connectionErrorHandler.DisplayConnectionErrorDialogForProductInFtsIfNeededAsync(product, false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Downgrade noisy connection exceptions to a warning since we record them in results
                    Logger.Warn(ex, $"Exception during attempt {attempt} to connect to BLE product: {blePortableAudioProduct?.FriendlyName}, State: {blePortableAudioProduct?.Device?.State}");
                    // This also catches an OperationCanceledException from the connect call, so a
                    // cancellation counts as a failed attempt here and surfaces only at the next
                    // Task.Delay, if one follows.
                    isConnected = false;
                }

                // Successful connection evaluation re-used for all products
                if (isConnected)
                {
                    Logger.Info($"Successfully connected to BLE product on attempt {attempt}: {blePortableAudioProduct?.FriendlyName}");
                    break; // Exit the retry loop on success
                }

                // Attempting disconnect to cleanup from failed attempt
                Logger.Warn($"Failed to connect on attempt {attempt} to BLE product: {blePortableAudioProduct?.FriendlyName}. Disconnecting and will retry if attempts remain. State: {blePortableAudioProduct?.Device?.State}");

                try
                {
                    // Without a product or its ConnectionManager no disconnect is tried, and the
                    // loop goes straight to the pause.
                    if (product?.ConnectionManager != null)
                    {
                        Logger.Warn($"Trying to disconnect {blePortableAudioProduct?.FriendlyName} isConnected:{blePortableAudioProduct?.IsBleConnected}, Serial:{blePortableAudioProduct?.Serial}, State:{blePortableAudioProduct?.Device?.State}");
                        await PortableProductConnectionExecutor.DisconnectProductAsync(product, cancellationToken);
                    }
                }
                catch (Exception ex)
                {
                    // Downgrade to warning; the final decision is based on the isConnected flag
                    Logger.Warn(ex, $"Exception during disconnect after failed attempt {attempt} to BLE product: {blePortableAudioProduct?.FriendlyName}, State: {blePortableAudioProduct?.Device?.State}");
                }

                if (attempt < maxAttempts)
                {
                    // A canceled token makes this delay throw OperationCanceledException, which
                    // the outer handler turns into a connection failure.
                    await Task.Delay(500, cancellationToken);
                }
            }

            // Reached after all four attempts fail; the SetupTaskException thrown here passes the
            // outer filter and leaves the method.
            if (!isConnected)
            {
                // True only when the advertised product type's BaldwinType is Buxton; it selects
                // the alternative connection-failed message.
                var didntConnect2DE16_2ndGen = blePortableAudioProduct?.OptionalAdvertisedProductType?.Capabilities.PortableAudioCapabilities.BaldwinType == Core.Models.Product.Configurations.BaldwinProductTypesEnum.Buxton;
                Logger.Warn($"Didn't connect to the product: {blePortableAudioProduct?.FriendlyName}, IsConnected:{blePortableAudioProduct?.IsBleConnected}, Serial:{blePortableAudioProduct?.Serial}");
                ThrowCouldNotConnectException(parameters?.ProductSetup, didntConnect2DE16_2ndGen);
            }

            // After a successful connection the BLE object held by the product replaces the one
            // passed in, and the product is stored in parameters; other product types leave both
            // parameters as they were.
            if (product is IPortableProduct pProduct)
            {
                parameters.BlePortableAudioProduct = pProduct.GetPortableProduct();
                parameters.Product = product;

            }
        }
        catch (OperationCanceledException)
        {
            Logger.Warn("Connection operation timed out");

            // Cancellation always uses the standard connection-failed message, never the
            // alternative one.
            ThrowCouldNotConnectException(parameters?.ProductSetup);
        }
        catch (Exception ex) when (ex is not SetupTaskException)
        {
            // Other failures, such as one while swapping in the connected product, are only
            // logged, and execution continues to store the initial product info.
            Logger.Warn(ex, "Failed to connect and read from product");
        }

        // This runs even after a logged failure above, so ProductInfo can be set although the
        // connection steps did not all finish.
        if (initialProductInfo is not null)
        {
            Logger.Info($"Portable Audio product created {initialProductInfo.ProductType}, name {initialProductInfo.FriendlyName}, serial {initialProductInfo.Serial}, bleUuid {initialProductInfo.BleUuid}");
            parameters!.ProductInfo = initialProductInfo;
        }
        else
        {
            ThrowCouldNotReadException(parameters?.ProductSetup);
        }
    }

    /// <summary>
    /// ErrorMessage is assigned before the throw, so it already holds the reading-failed text built
    /// from the setup's DisplayName when the exception propagates.
    /// </summary>
    private void ThrowCouldNotReadException(Core.Models.Product.ProductSetup? productSetup)
    {
        ErrorMessage = SetupErrorMessageFactory.BluetoothErrorMessagesFactory.ConstructBluetoothReadingFailedMessage(productSetup.DisplayName);

        throw new SetupTaskException("Failed to retrieve product information");
    }

    /// <summary>
    /// Both messages receive the setup's DisplayName and NavigateToSupport as a callback; isDH14
    /// only picks which factory method builds the message before the exception is thrown.
    /// </summary>
    private void ThrowCouldNotConnectException(Core.Models.Product.ProductSetup? productSetup, Boolean isDH14 = false)
    {
        ErrorMessage = isDH14 
            ? SetupErrorMessageFactory.BluetoothErrorMessagesFactory.ConstructBluetoothConnectionFailedMessageDH14(productSetup.DisplayName, _navigationService.NavigateToSupport)
            : SetupErrorMessageFactory.BluetoothErrorMessagesFactory.ConstructBluetoothConnectionFailedMessage(productSetup.DisplayName, _navigationService.NavigateToSupport);

        throw new SetupTaskException("Failed to connect to product when creating");
    }
}
