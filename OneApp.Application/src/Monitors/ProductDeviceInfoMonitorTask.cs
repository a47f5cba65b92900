/*
 * Refreshes each product's device info and cloud configuration at most once per UTC calendar day,
 * keeping a per-product record of the last successful check that is stored as JSON in preferences.
 * On each run, RunMonitorAsync does nothing while the network is unavailable. Otherwise it loads
 * the stored records on first use, pairs every product with its record (creating one when missing)
 * and keeps those that are due and reachable. It then runs the info check and the cloud check on
 * each one and stamps the record when either succeeds. Finally it writes the whole record list
 * back to storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Core;
using OneApp.Application.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.Dratedex.Models.Products;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Monitors;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Http.Exceptions;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using ThreadingTask = System.Threading.Tasks.Task;

namespace OneApp.Application.Monitors
{
    public class ProductDeviceInfoMonitorTask : IProductMonitorTask
    {
        private readonly IProductCloudConnector _cloudConnector;
        private readonly ISystemClock _systemClock;
        private readonly INetworkService _networkService;
        private readonly IStorageService _storageService;
        private readonly IConnectedAudioInfoManager _connectedAudioInfoManager;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductDeviceInfoMonitorTask));
        /// <summary>
        /// Set only by Initialize; until then Products reads as null and no product is checked.
        /// </summary>
        private IProductList _productList;
        /// <summary>
        /// Stays null until GetProductsDueForCheck first loads it from storage; after that it is
        /// changed in place and saved at the end of every online run.
        /// </summary>
        private List<ProductInfoCheck> _productInfoChecks;

        /// <summary>
        /// Preference key under which the serialized record list is loaded and saved.
        /// </summary>
        internal const string StorageKey = nameof(ProductDeviceInfoMonitorTask);

        public string Name { get; } = "ProductInfoMonitor";
        /// <summary>
        /// The loop runs every minute although checks are daily, so a product whose checks both
        /// failed is tried again on the next loop.
        /// </summary>
        public TimeSpan LoopTime { get; } = TimeSpan.FromMinutes(1);
        public TimeSpan StartupDelay { get; } = TimeSpan.FromSeconds(30);

        public ProductDeviceInfoMonitorTask(INetworkService networkService, IStorageService storageService,
            ISystemClock systemClock, IProductCloudConnector cloudConnector,
            IConnectedAudioInfoManager connectedAudioInfoManager)
        {
            _connectedAudioInfoManager = connectedAudioInfoManager.ThrowIfParameterIsNull();
            _cloudConnector = cloudConnector.ThrowIfParameterIsNull();
            _systemClock = systemClock.ThrowIfParameterIsNull();
            _networkService = networkService.ThrowIfParameterIsNull();
            _storageService = storageService.ThrowIfParameterIsNull();
        }

        /// <summary>
        /// The rerun callback is not kept, so this task never cuts short its own loop delay.
        /// </summary>
        public void Initialize(IProductList productManager, Action rerunCallback)
        {
            _productList = productManager;
        }

        public async ThreadingTask RunMonitorAsync(System.Threading.CancellationToken token)
        {
            // Returning here skips both loading and saving the records.
            if (!_networkService.IsNetworkAvailable)
            {
                return;
            }

            var products = _productList?.Products;
            // A null product passes the reachability filter through the `?? true` fallback; the
            // records for all products were already created when GetProductsDueForCheck built its
            // list.
            var productsToCheck = GetProductsDueForCheck(products)?.Where(x => x.Item1?.IsReachable ?? true);
            if (productsToCheck is not null)
            {
                foreach (var productToCheck in productsToCheck)
                {
                    var isCheckNeeded = await CheckForProductInfoAsync(productToCheck.Item1);
                    // This is a separate statement rather than a short-circuit `||`, so the cloud
                    // check always runs even after a successful info check; a success from either
                    // one marks the product as checked for today.
                    isCheckNeeded |= await CheckForCloudConnectionAsync(productToCheck.Item1);
                    if (isCheckNeeded)
                    {
                        productToCheck.Item2.LastChecked = _systemClock.UtcNow;
                    }
                }
            }
            // Saving happens even when nothing was due, so records created for newly seen products
            // are stored too.
            SaveLastProductInfo();
        }

        private async Task<bool> CheckForCloudConnectionAsync(IProduct product)
        {
            // For a null product, Relation evaluates to null, so the product is still passed on to
            // the cloud connector.
            if (product?.ProductInfo?.Relation == DeviceRelation.SurroundParent)
            {
                // Surround parent are connected trough the left one so no cloud connection needed
                return true;
            }

            try
            {
                var status = await _cloudConnector.GetCloudConnectionStatusAsync(product);

                if (status
                    is CloudConnectionStatus.ValidConfiguration
                    or CloudConnectionStatus.ValidConfigurationNoStreamingRights)
                {
                    return true;
                }

                _logger.Debug(() => $"Product '{product}' is not correctly configured on the WelveVel: status={status}");
                // When the status is not valid, the result of the connection attempt becomes the
                // result of the check.
                return await _cloudConnector.ConnectToCloudAsync(product);
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Failed while checking for cloud connection");
                return false;
            }
        }

        private async Task<bool> CheckForProductInfoAsync(IProduct product)
        {
            try
            {
                // A null or unreachable product counts as a failed check, so its record is not
                // stamped.
                if (product?.IsReachable != true)
                {
                    return false;
                }

                var response = await _connectedAudioInfoManager.GetDeviceInfoAsync(product, false);
                if (response == null)
                {
                    return false;
                }

                // Only products of type DratedexProduct can take the response; for any other type the
                // fetched info is discarded and false is returned.
                if (product is DratedexProduct dratedexProduct)
                {
                    dratedexProduct.UpdateProductData(response);
                    return true;
                }
            }
            catch (HttpErrorException httpError)
            {
                _logger.Debug(() => $"Failed to fetch product info for product {product}, http error: {httpError.Error}");
            }
            catch (BnrException bnrError)
            {
                _logger.Debug(() => $"Failed to fetch product info for product {product}, bnr error: {bnrError.ErrorCode} {bnrError.ResponseError}");
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"Failed to fetch product info for product {product}. Error Message: {e.Message}");
            }

            return false;
        }

        private void SaveLastProductInfo()
        {
            if (_productInfoChecks is null)
            {
                return;
            }

            var serialized = JsonSerializer.Serialize(_productInfoChecks);
            _storageService.SavePreference(StorageKey, serialized);
        }

        private ProductInfoCheck GetLastProductInfo(IProduct product)
        {
            // Ids are compared ignoring case, and a stored record whose JabberId is null never
            // matches any product.
            var productInfoCheck = _productInfoChecks?.FirstOrDefault(x => x.JabberId?.Equals(product?.ProductInfo?.JabberId,
                    StringComparison.OrdinalIgnoreCase) == true);

            if (productInfoCheck is null)
            {
                productInfoCheck = new ProductInfoCheck
                {
                    JabberId = product?.ProductInfo?.JabberId
                };

                // A new record keeps the default LastChecked (DateTime.MinValue), so it is due
                // straight away, and it is saved along with the others at the end of the run.
                _productInfoChecks?.Add(productInfoCheck);
            }

            return productInfoCheck;
        }

        private List<Tuple<IProduct, ProductInfoCheck>> GetProductsDueForCheck(IEnumerable<IProduct> products)
        {
            if (_productInfoChecks is null)
            {
                var serialized = _storageService.LoadPreference<string>(StorageKey);
                // A missing preference, or stored JSON of "null", gives an empty list; malformed
                // JSON makes Deserialize throw a JsonException out of RunMonitorAsync.
                _productInfoChecks = serialized is not null
                    ? JsonSerializer.Deserialize<List<ProductInfoCheck>>(serialized) ?? []
                    : [];
            }

            var now = _systemClock.UtcNow;

            // A null product sequence returns null. ToList forces GetLastProductInfo to run for
            // every product before the caller's loop starts.
            return products?
                .Select(p => new Tuple<IProduct, ProductInfoCheck>(p, GetLastProductInfo(p)))
                .Where(p => p.Item2.IsDueForCheck(now)).ToList();
        }

        class ProductInfoCheck
        {
            public string JabberId { get; set; }
            public DateTime LastChecked { get; set; }

            public bool IsDueForCheck(DateTime now)
            {
                // Only the date parts are compared. For example, a check at 23:50 followed by a
                // run at 00:05 the next day is due after just 15 minutes, while a check at 00:05
                // is not due again until the next midnight.
                return now.Date > LastChecked.Date;
            }
        }
    }
}
