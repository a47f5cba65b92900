/*
 * Confirms ownership of a Baldwin product in one of two ways. The fallback waits, within a fixed
 * timeout, for the product to report an ANC transparency change. The normal path reads the
 * product's auth key and swaps a zero key for a newly generated one. It then writes the key to the
 * product and locally, then to the cloud, and finally saves the product info. A null result means
 * no product info or no Baldwin product was available.
 */
using System;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ANC;
using OneApp.Core.Models.Setup;
using OneApp.Logging;
using OneApp.SharedPortableAudio;
using OneApp.Utilities.Threading;
using OneApp.Syrotec.Interfaces;

namespace OneApp.PageModels.Features.ProductSetup.SingleOwner.POOAuthenticators;

public class SyrotecPOOAuthenticator : POOAuthenticatorBase
{
    private readonly IProductSetupConductor _setupConductor;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<Cloud.IRepository> _repository;

    public SyrotecPOOAuthenticator(IProductSetupConductor setupCondutor, Lazy<IProductList> productList,
        Lazy<Cloud.IRepository> repository)
    {
        _setupConductor = setupCondutor;
        _productList = productList;
        _repository = repository;
    }

    /// <summary>
    /// Null productInfo returns null without touching the product; otherwise the flag chooses
    /// between the ANC wait and the auth-key path.
    /// </summary>
    public async Task<bool?> StartAwaitConfirmationAsync(ProductInfo? productInfo, bool useFallback = false)
    {
        if (productInfo != null)
        {
            if (useFallback)
            {
                return await AwaitConfirmationUsingFallbackAsync();
            }
            else
            {
                return await AwaitConfirmationAsync(productInfo);
            }
        }

        return null;
    }

    private async Task<bool> AwaitConfirmationUsingFallbackAsync()
    {
        var product = _setupConductor.Parameters?.Product;
        if (product is IBaldwinProduct baldwinProduct)
        {
            // TrySetResult is used so that events arriving after the first one are ignored instead
            // of throwing.
            var completionSource = new TaskCompletionSource<bool>();

            void AwaitConfirmationCompletedSuccessful(object? sender, AncTransparencyValue e)
            {
                completionSource.TrySetResult(true);
            }

            baldwinProduct.AncTransparency.AncTransparencyChanged += AwaitConfirmationCompletedSuccessful;
            var result = await BackgroundTask.WaitWithTimeoutAsync(completionSource.Task,
                PortableAudioConnectionTimeouts.AwaitBaldwinPOOAuthenticationTimeOutAsTimeSpan);
            // The handler is removed after the wait, whether it completed or timed out, so later
            // ANC changes no longer reach the finished completion source.
            baldwinProduct.AncTransparency.AncTransparencyChanged -= AwaitConfirmationCompletedSuccessful;

            // Returns the IsSuccess flag of the timed wait.
            return result.IsSuccess;
        }

        return false;
    }

    /// <summary>
    /// Returns null when there is no current product or it is not a Baldwin product, and the page
    /// then moves on without a result.
    /// </summary>
    private async Task<bool?> AwaitConfirmationAsync(ProductInfo? productInfo)
    {
        var product = _setupConductor.Parameters?.Product;
        _ = (_setupConductor.Parameters as SetupParameters).BlePortableAudioProduct;
        if (product != null)
        {
            if (product is IBaldwinProduct syrotecProduct)
            {
                var authKey = await syrotecProduct.Ownership.GetAuthKeyAsync();
                var isUpdatedInCloud = await IsAuthKeyValidIfSoUpdateInCloudAsync(authKey, syrotecProduct.Ownership, syrotecProduct.ProductInfo);
                return isUpdatedInCloud;
            }
        }

        return null;
    }

    /// <summary>
    /// A null key gives false. A key of 0 makes the ownership manager generate a new key, and if
    /// generation gives null the result is false. A key such as 1234 is used as it is.
    /// </summary>
    private async Task<bool> IsAuthKeyValidIfSoUpdateInCloudAsync(uint? authKey,
        IBaldwinProductOwnershipManager ownershipManager, ProductInfo productInfo)
    {
        var product = _setupConductor.Parameters.Product;
        _ = _setupConductor.Parameters.BlePortableAudioProduct;
        if (authKey != null)
        {
            uint? key = authKey == default(uint) ? ownershipManager.GenerateNewKeyForAuthenticatedOwnership() : authKey;

            if (key != null)
            {
                if (product != null)
                {
                    if (product is IBaldwinProduct syrotecProduct)
                    {
                        // The product-and-local update returns product info, and that returned
                        // value is what gets saved to the product list below.
                        productInfo = await syrotecProduct.Ownership.UpdateKeyOnProductAndLocallyAsync(key.Value,
                            productInfo);
                    }
                }

                // The key reaches the cloud only after the product holds it, and the product list
                // is updated last.
                await ownershipManager.UpdateOwnershipKeyToCloudAsync(key.Value);
                await _productList.Value.UpdateProductInfoAsync(productInfo);

                return true;
            }
        }

        return false;
    }
}
