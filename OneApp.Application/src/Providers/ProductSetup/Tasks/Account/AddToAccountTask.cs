/*
 * Adds the product being set up, and an optional second product, to the user's account, and on
 * success places the added product in parameters.Product. OnExecuteAsync first rejects product
 * types the type factory marks unsupported, then calls AddProductAsync. That method aligns linked
 * products, sets the ownership relation from an account lookup, adds the device through the
 * product list, records brand protection, and falls back to a lookup by Jabber ID. Failures inside
 * the add methods come back as SetupResultBlock values, including caught exceptions.
 * OnExecuteAsync turns a failed main add into ErrorMessage plus SetupTaskException, while the
 * second product's result is never checked.
 */
using System;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.Common;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Services.Creation;
using OneApp.Core.Services.Loading;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Factories;
using OneApp.Utilities.Extensions;
using OneApp.Core.Models.Product.ProductInformation;
using OneApp.Application.Factories;
using OneApp.Application.Extensions;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using System.Linq;
using System.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Account
{
    public class AddToAccountTask : SetupTask<IProduct>
    {
        private readonly IAccountManager _accountManager;
        private readonly IDialogService _dialogService;
        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly IProductList _productList;
        private readonly IAppServices _appServices;

        public AddToAccountTask(IAccountManager accountManager, IDialogService dialogService, ITinyMessengerHub tinyMessengerHub, IProductList productList, IAppLoader appLoader, IAppServices appServices)
            : base(appLoader)

        {
            _accountManager = accountManager;
            _dialogService = dialogService;
            _tinyMessengerHub = tinyMessengerHub;
            _productList = productList;
            _appServices = appServices;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // A null ProductInfo stops the task with a setup exception before any account call is
            // made.
            parameters.ProductInfo.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.ProductInfo), "Needed parameter was null for AddToAccountTask");

            if (CanBeAdded(parameters.ProductInfo))
            {
                ProgressMessage = new MessageBlock(FeatureResources.ConnectToWifiStatusAddProductToAccount);

                var addResult = await AddProductAsync(parameters, executionContext.Mode);

                // The second product is added after the main one and its result is discarded. A
                // failure there neither stops setup nor changes parameters.Product.
                if (parameters.SecondProductInfo != null)
                {
                    Unfinished.DualSetup.TODO("How should we handle when the second product isnt add to account");
                    await AddSecondProductAsync(parameters, executionContext.Mode);
                }

                if (addResult.IsSuccessful)
                {
                    // Only a successful add replaces parameters.Product with the product returned
                    // by the product list.
                    parameters.Product = addResult.Data;
                }
                else
                {
                    // PreventedByBrandProtection is a flag on ProductInfo that this task reads but
                    // never sets. When it is true, the error offers two actions: go back to the
                    // setup selector, or go to the support error report.
                    if (parameters.ProductInfo?.PreventedByBrandProtection == true)
                    {
                        ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructBrandProtectionMessage(
                                    primaryAction: () => _appServices.Navigation.NavigateBackToProductSetupSelector(),
                                    secondaryAction: () => _appServices.Navigation.NavigateToSupportReportError(),
                                    productInfo: parameters.Product?.ProductInfo);

                        throw new SetupTaskException("Prevented by Brand Protection");
                    }
                    else
                    {
                        // Any other failure gets the generic account message, including exceptions
                        // that AddProductAsync turned into results. This replaces any ErrorMessage
                        // set earlier, such as the one from IsOnAnotherAccountAsync.
                        ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructAccountErrorMessage();

                        throw new SetupTaskException("Failed to add product to account");
                    }

                }
            }
            else
            {
                throw new SetupTaskException("This product cannot be added");
            }
        }

        /// <summary>
        /// Logs the exception, publishes an add-to-account-failed analytics message for the
        /// product, and returns a connection-failed message. It does not assign ErrorMessage
        /// itself.
        /// </summary>
        private ErrorMessageBlock HandleAccountError(Exception ex, ProductInfo product)
        {
            Logger.Error(ex, $"An error occurred during product pairing: {ex}");

            _tinyMessengerHub.Publish(ProductAnalyticsMessageBase.ProductAddToAccountFailed(product));

            var errorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();

            Logger.Warn($"Could not add product to account. Error message: {errorMessage}");

            return errorMessage;
        }

        /// <summary>
        /// Only an explicit IsSupported of false blocks the add, so a product type the factory
        /// cannot resolve (null) passes. Before returning false, the method sets ErrorMessage to
        /// the unsupported-product message, which stays as the task's error when OnExecuteAsync
        /// then throws.
        /// </summary>
        private bool CanBeAdded(ProductInfo productInfo)

        {
            var productType = ProductTypeFactory.GetByProductInfo(productInfo);

            if (productType?.IsSupported == false)
            {
                Logger.Info($"Unsupported product type {productType} determined after product connected via bnr, navigating to setup error");
                ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructUnsupportedProductMessaged();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same steps as AddProductAsync for SecondProductInfo, except that linked
        /// products are not aligned and the Jabber ID fallback uses DiscoveredSecondProduct.
        /// </summary>
        private async Task<SetupResultBlock<IProduct>> AddSecondProductAsync(SetupParameters parameters, SetupMode setupMode)
        {
            try
            {
                if (parameters.SecondProductInfo != null)
                {
                    var alreadyExists = await IsOnAnotherAccountAsync(parameters.SecondProductInfo);
                    if (alreadyExists)
                    {
                        // Only in User mode does a product found on another account become
                        // ExternalOwner. In any other mode it is claimed as Owner, the same as a
                        // product not found elsewhere.
                        parameters.SecondProductInfo.Relation = setupMode == SetupMode.User
                            ? DeviceRelation.ExternalOwner
                            : DeviceRelation.Owner;
                    }
                    else
                    {
                        parameters.SecondProductInfo.Relation = DeviceRelation.Owner;
                    }

                    var resultProd = await _productList.AddDeviceToAccountAsync(parameters.SecondProductInfo);

                    CheckBrandProtection(parameters, resultProd);

                    if (parameters.ProductInfo.PreventedByBrandProtection)
                    {
                        Logger.Error("Adding product has been prevented by brandprotection: Error_PreventedByBrandProtection");
                        return SetupResultBlock<IProduct>.Failure(SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructBrandProtectionMessage());
                    }

                    // When the add returns nothing, the product may still be found in the list by
                    // the discovered product's Jabber ID. If that fails too, analytics are
                    // published with a null product.
                    if (resultProd == null && parameters.DiscoveredSecondProduct != null)
                    {
                        resultProd = _productList.ResolveByJabberId(parameters.DiscoveredSecondProduct.JabberId);
                        if (resultProd == null)
                        {
                            _tinyMessengerHub.Publish(ProductAnalyticsMessageBase.ProductAddToAccountFailed(null));
                            return SetupResultBlock<IProduct>.Failure(SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage());
                        }
                    }
                    if (resultProd == null)
                    {
                        _tinyMessengerHub.Publish(ProductAnalyticsMessageBase.ProductAddToAccountFailed(null));
                        return SetupResultBlock<IProduct>.Failure(SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage());
                    }
                    Logger.Info(string.Concat("Product added to account: ", resultProd.ProductInfo?.ToLongString() ?? string.Empty));
                    return SetupResultBlock<IProduct>.Success(resultProd);
                }
                else
                {
                    return SetupResultBlock<IProduct>.Failure(new ErrorMessageBlock("Unable to add second product", "second product info not available"));
                }

            }
            catch (Exception ex)
            {
                return SetupResultBlock<IProduct>.Failure(HandleAccountError(ex, parameters.ProductInfo));
            }
        }

        /// <summary>
        /// Keeps a JalnoRoShape linked-product entry in step with the resolved product type. The
        /// entry is added when the product is of that type and lacks it, and any matching entries
        /// are soft-deleted when it is not. RegisterForSynchronization is called only when
        /// something actually changes, so calling this twice in a row registers nothing the second
        /// time.
        /// </summary>
        public void AlignLinkedProductsWithProductType(ProductInfo parametersProductInfo)
        {
            var productType = ProductTypeFactory.GetByProductInfo(parametersProductInfo);
            // This instance serves as the equality reference, and on the JalnoRoShape branch it is
            // also the object that gets added.
            var shapeLinkedProduct = LinkedProductInfo.CreateJalnoRoShapeLinkedProduct();

            if (productType?.Equals(ProductTypeFactory.AllProducts.JalnoRoShape) == true)
            {
                if (!parametersProductInfo.LinkedProducts.Any(lp => lp.Equals(shapeLinkedProduct)))
                {
                    parametersProductInfo.LinkedProducts.Add(shapeLinkedProduct);
                    parametersProductInfo.RegisterForSynchronization();
                }
            }
            else
            {
                var productsToBeDeleted = parametersProductInfo.LinkedProducts
                    .Where(lp => lp.Equals(shapeLinkedProduct)).ToList();
                foreach (var productToBeDeleted in productsToBeDeleted)
                {
                    // Entries that are already deleted are left alone, so they do not trigger
                    // another synchronization.
                    if (!productToBeDeleted.IsDeleted)
                    {
                        productToBeDeleted.SetAsDeleted();
                        parametersProductInfo.RegisterForSynchronization();
                    }
                }
            }
        }

        private async Task<SetupResultBlock<IProduct>> AddProductAsync(SetupParameters parameters, SetupMode setupMode)
        {
            try
            {
                if (parameters.ProductInfo != null)
                {
                    AlignLinkedProductsWithProductType(parameters.ProductInfo);
                    // If the lookup fails, IsOnAnotherAccountAsync throws. The catch below turns
                    // that into a failed result via HandleAccountError, so the exception does not
                    // escape this method.
                    var alreadyExists = await IsOnAnotherAccountAsync(parameters.ProductInfo);
                    if (alreadyExists)
                    {
                        parameters.ProductInfo.Relation = setupMode == SetupMode.User
                            ? DeviceRelation.ExternalOwner
                            : DeviceRelation.Owner;
                    }
                    else
                    {
                        parameters.ProductInfo.Relation = DeviceRelation.Owner;
                    }
                }

                var resultProd = await _productList.AddDeviceToAccountAsync(parameters.ProductInfo);

                // CheckBrandProtection only sets ShowBrandProtection. Whether the add counts as
                // failed depends on ProductInfo.PreventedByBrandProtection, checked next.
                CheckBrandProtection(parameters, resultProd);

                if (parameters.ProductInfo.PreventedByBrandProtection)
                {
                    Logger.Error("Adding product has been prevented by brandprotection: Error_PreventedByBrandProtection");
                    return SetupResultBlock<IProduct>.Failure(SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructBrandProtectionMessage());
                }

                // When the add returns nothing, the product may already be in the list under the
                // discovered product's Jabber ID. That lookup is tried before the add is reported
                // as failed.
                if (resultProd == null && parameters.DiscoveredProduct != null)
                {
                    resultProd = _productList.ResolveByJabberId(parameters.DiscoveredProduct.JabberId);
                    if (resultProd == null)
                    {
                        _tinyMessengerHub.Publish(ProductAnalyticsMessageBase.ProductAddToAccountFailed(null));
                        return SetupResultBlock<IProduct>.Failure(SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage());
                    }
                }
                if (resultProd == null)
                {
                    _tinyMessengerHub.Publish(ProductAnalyticsMessageBase.ProductAddToAccountFailed(null));
                    return SetupResultBlock<IProduct>.Failure(SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage());
                }
                Logger.Info(string.Concat("Product added to account: ", resultProd.ProductInfo?.ToLongString() ?? string.Empty));
                return SetupResultBlock<IProduct>.Success(resultProd);
            }
            catch (Exception ex)
            {
                return SetupResultBlock<IProduct>.Failure(HandleAccountError(ex, parameters.ProductInfo));
            }
        }

        /// <summary>
        /// Sets ShowBrandProtection to true for the ReadWrite and BrandExclusive values. Other
        /// values, a null product or a null BrandProtection leave the flag as it was, and it is
        /// never reset to false here.
        /// </summary>
        private void CheckBrandProtection(SetupParameters parameters, IProduct product)
        {
            if (parameters == null || product == null)
            {
                return;
            }
            var brandProtection = product.ProductInfo?.BrandProtection;
            if (brandProtection != null)
            {
                Logger.Info("Product has brandprotection value: " + (brandProtection.ToString() ?? string.Empty));
                switch (brandProtection)
                {
                    case BrandProtectionEnum.ReadWriteBrandProtected:
                    case BrandProtectionEnum.BrandExclusiveBrandProtected:
                        parameters.ShowBrandProtection = true;
                        break;
                    default:
                        break;
                }
            }
        }

        private async Task<bool> IsOnAnotherAccountAsync(ProductInfo productInfo)
        {
            try
            {
                // Any failure sets ErrorMessage and is rethrown as SetupTaskException. Inside
                // AddProductAsync and AddSecondProductAsync the general catch turns it into a
                // failed result, and OnExecuteAsync later overwrites ErrorMessage when the main
                // add has failed.
                return await _accountManager.ExistsOnAnotherAccountAsync(productInfo);
            }
            catch (Exception ex)
            {
                ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
                Logger.Warn($"Could not check if product existed on another account. Error message: {ErrorMessage}");
                throw new SetupTaskException("Failed to check if the product was on another account", ex);
            }
        }
    }
}
