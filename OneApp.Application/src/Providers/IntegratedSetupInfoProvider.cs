/*
 * Keeps a persisted record of which products form integrated setups (a leader paired with a
 * follower), looked up by Jabber ID. On construction it loads the JSON file and the monitor
 * preference. When the monitor is enabled, CheckIntegratedSetupAsync asks each connected
 * Bnr-capable Dratedex product for its system products and turns the entry for the product's own
 * Jabber ID into an IntegratedSetupInfo. All results are then merged together. The merge adds,
 * updates or clears the stored entry for each product, raises IntegratedSetupChanged for each
 * change, and rewrites the file only when something changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Providers;
using OneApp.Application.Models.IntegratedSetup;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.System;
using OneApp.Dratedex.Models;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.IntegratedSetup;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.IO;

namespace OneApp.Application.Providers
{
    public class IntegratedSetupInfoProvider : IIntegratedSetupInfoProvider
    {
        public const string IntegratedSetupInfoFileName = "integratedSetupInfo.json";
        /// <summary>
        /// Preference key for the monitor switch; the constructor reads it with a default of true.
        /// </summary>
        private const string IntegratedSetupMonitorEnabledSetting = "IntegratedSetupMonitorEnabledSetting";

        public event EventHandler<EventArg<IntegratedSetupInfo>> IntegratedSetupChanged;

        public bool IsMonitorEnabled
        {
            get => _isMonitorEnabled;
            set => SetMonitorEnabled(value);
        }

        /// <summary>
        /// Chooses the merge strategy in HandleSystemProductsResults; the constructor sets it to
        /// true.
        /// </summary>
        public bool PickIntegratedSetupIfUnaligned { get; set; }
        private ILogger _logger = LoggerFactory.CreateLogger("IntegratedSetupInfoProvider");
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Loaded once in the constructor and changed in place afterwards; each change is written
        /// back through SaveToFile.
        /// </summary>
        private readonly IntegratedSetupData _integrationData;
        private readonly IStorageService _storageService;
        private bool _isMonitorEnabled;

        public IntegratedSetupInfoProvider(IFileSystem fileSystem, IStorageService storageService)
        {
            _fileSystem = fileSystem;
            // This runs before _storageService is set. LoadFromFile uses only _fileSystem, so that
            // field must already be assigned.
            _integrationData = LoadFromFile();
            _storageService = storageService;
            // Goes through the property setter, so the loaded value (true when nothing is stored)
            // is also saved back; _storageService must be assigned before this line.
            IsMonitorEnabled = _storageService.LoadPreference(IntegratedSetupMonitorEnabledSetting, true);
            PickIntegratedSetupIfUnaligned = true;
        }

        public IntegratedSetupInfo GetIntegratedSetupInfo(IProduct product)
        {
            return _integrationData?.GetOrDefaultValue(product.ProductInfo.JabberId);
        }
        
        /// <summary>
        /// Returns without querying anything when the product list is null or monitoring is
        /// switched off.
        /// </summary>
        public async Task CheckIntegratedSetupAsync(IProductList productResolver)
        {
            if (productResolver == null)
            {
                return;
            }

            if (!IsMonitorEnabled)
            {
                return;
            }

            // Only runs when at least one Dratedex or Syrotec product is listed. Syrotec products are
            // later returned as ignored, so in practice only Dratedex products are queried.
            if (productResolver.Products.Any(x => 
                    x.ProductType.ProductSoftware == ProductSoftware.Dratedex ||
                    x.ProductType.ProductSoftware == ProductSoftware.Syrotec))
            {
                await CheckUsingSystemProductsAsync(productResolver);
            }
        }

        /// <summary>
        /// The flag in the result carries meaning. Ignored=true means the stored setup is left
        /// untouched. Ignored=false with a null info means the product reports no integration,
        /// which later clears its stored entry.
        /// </summary>
        public async Task<SystemProductsResult> GetSystemProductResultAsync(IProduct product, ZoneApi zoneApi, IProductList productResolver)
        {
            // Syrotec and Mozart products are not queried; an ignored result keeps their stored
            // setup unchanged.
            if (product.ProductType?.ProductSoftware == ProductSoftware.Syrotec)
            {
                return new SystemProductsResult(product, null, true);
            }
            if (product.ProductType?.ProductSoftware == ProductSoftware.Mozart)
            {
                return new SystemProductsResult(product, null, true);
            }

            var zoneRequest = zoneApi.SystemProductsResource.BuildGetRequest();

            // A null request from the builder is handled the same way as an unsupported product:
            // the result is ignored.
            if (zoneRequest == null)
            {
                return new SystemProductsResult(product, null, true);
            }

            _logger.Debug(()=>$"Retrieve system products info from: {product.ProductInfo}");
            const int anySizeSupported = 100;//Some speaker firmwares do not call back based on page size and crashes, so lets overdo it hard.
            // Only the first page is requested, so with a page size of 100 any later entries are
            // never read.
            var response = await zoneRequest.ExecuteAsync(1, anySizeSupported);
            if (response != null && response.IsSuccessful)
            {
                foreach (var systemProduct  in response.Body()?.Products ?? [])
                {
                    // Only the entry describing the queried product itself is used; its Integrated
                    // field names the partner and that partner's role.
                    if (systemProduct.Jid == product.ProductInfo?.JabberId)
                    {
                        var info = GetIntegratedSetupInfoForProduct(product, productResolver, systemProduct);
                        return new SystemProductsResult(product, info, false);
                    }
                }
                _logger.Info($"Unexpectedly, no system product return from {product.ProductInfo} on own jabber-id: {product.ProductInfo.JabberId}");
            }
            else
            {
                _logger.Debug(()=>$"Results of request for systemProducts from {product}: {response?.Error?.ToLogString()}");                
            }
            // Reached after a failed request or when no entry matches the product's own Jabber ID;
            // both count as ignored.
            return new SystemProductsResult(product, null, true);
        }

        public List<IntegratedSetupInfo> GetAllSetupInfos()
        {
            return _integrationData.InternalInfos;
        }

        #region internal

        /// <summary>
        /// Results for all products are collected before any handling, so the merge can use one
        /// product's report to fill in a partner whose own query failed or was ignored.
        /// </summary>
        public async Task CheckUsingSystemProductsAsync(IProductList productResolver)
        {           
            var ases = productResolver.Products.OfType<DratedexProduct>();
            // Only connected Dratedex products with Bnr support are queried; products are asked one
            // after another, not in parallel.
            var usableProducts = ases?.Where(p => p?.ProductType?.Capabilities.BnrCapabilities.SupportsBnr == true && p.IsConnected);
            if (usableProducts?.Any() != true)
            {
                return;
            }
            var systemProductResults = new List<SystemProductsResult>();

            foreach (var product in usableProducts)
            {
                var result = await GetSystemProductResultAsync(product, product.BnrProtocolApi.ZoneApi, productResolver);
                _logger.Debug(()=>$"Fetched integrated setup information from {product.ProductInfo}: {result}");
                systemProductResults.Add(result);
            }

            HandleSystemProductsResults(systemProductResults);
        }

        /// <summary>
        /// Lets callers pass results directly; it forwards to the list overload that holds the
        /// merge logic.
        /// </summary>
        public void HandleSystemProductsResults(params SystemProductsResult[] systemProductResults)
        {
            HandleSystemProductsResults(systemProductResults.ToList());
        }

        #endregion

        #region private

        private void SetMonitorEnabled(bool isEnabled)
        {
            _isMonitorEnabled = isEnabled;
            // Every assignment persists the preference, including the one in the constructor.
            _storageService.SavePreference(IntegratedSetupMonitorEnabledSetting, isEnabled);
        }

        /// <summary>
        /// Separated to test central logic
        /// </summary>
        private void HandleSystemProductsResults(List<SystemProductsResult> systemProductResults)
        {
            _logger.Debug(()=>$"Handling list of {systemProductResults.Count} system products, using the {(PickIntegratedSetupIfUnaligned ? "aggresive" : "simple")} strategy");
            // Example: A reports setup (A leader, B follower) while B's query failed and is
            // ignored. For B, A's result contains B's Jabber ID, so B is updated with A's setup
            // instead of being skipped. A matches its own result. A product that no setup mentions
            // falls back to its own result, which clears its entry or, if ignored, changes
            // nothing.
            if (PickIntegratedSetupIfUnaligned)
            {
                //When speaker are "un-integrated" we have to look for any matching integratedSetup from other products, and propagate to all involved products.
                var failureProducts = systemProductResults.Select(sr => sr.Product).ToList();
                var durableInfos = systemProductResults.Distinct().ToList(); //Including ignored products
                foreach (var failureProduct in failureProducts)
                {
                    // The first result whose setup contains this product's Jabber ID wins, in the
                    // order of the input list, ignored results included.
                    var successProducts = durableInfos.Where(sp => sp.IntegratedSetupInfo?.Contains(failureProduct.ProductInfo.JabberId) ?? false).ToList();
                    SystemProductsResult successResult = null;
                    if (successProducts.Count > 0)
                    {
                        successResult = successProducts.First();
                    }
                    // Falls back to the product's own result when no setup mentions it.
                    successResult ??= systemProductResults.FirstOrDefault(sr => failureProduct.Equals(sr.Product));
                    UpdateIntegratedSetupInformationForProduct(failureProduct, successResult);
                }
            }
            else
            {
                //We already have (default) aggregated information, just update;
                foreach (var systemProductResult in systemProductResults)
                {
                    UpdateIntegratedSetupInformationForProduct(systemProductResult.Product, systemProductResult);
                }
            }

            // All() is also true for an empty list, so this message is logged as well when there
            // were no results at all.
            if (systemProductResults.All(p => p.ProductWasIgnored))
            {
                _logger.Info("Unable to determine the system products, no products responded with system products");
            }
        }

        private void UpdateIntegratedSetupInformationForProduct(IProduct product, SystemProductsResult systemProductsResult)
        {
            if (product == null)
            {
                _logger.Debug(()=>$"No product found for system products result, like caused by failure to obtain data");
                return;
            }
            if (systemProductsResult == null)
            {
                _logger.Debug(()=>$"Product {product.ProductInfo} did not provide system product information");
                return;
            }

            if (systemProductsResult.ProductWasIgnored)
            {
                _logger.Debug(()=>$"Product {product.ProductInfo} was ignored, not processing system product information");
                return;
            }

            var newIntegration = systemProductsResult.IntegratedSetupInfo;
            // The stored entry for this product's Jabber ID, which is compared with the new report
            // below.
            var oldIntegration = _integrationData.GetOrDefaultValue(product.ProductInfo.JabberId);

            var integrationChanged = false;
            if (oldIntegration != null)
            {
                // A non-ignored result without a setup means the product reports no integration,
                // so the stored entry is cleared in place; the event fires only when Clear reports
                // a change.
                if (newIntegration == null)
                {
                    if (oldIntegration.Clear())
                    {
                        _logger.Info($"({product}) Integrated setup cleared: {oldIntegration.ToLogString()}");
                        IntegratedSetupChanged?.Invoke(this, new EventArg<IntegratedSetupInfo>(oldIntegration));
                        integrationChanged = true;
                    }
                }
                else
                {
                    // Updated in place, so the event carries the stored object holding the new
                    // values, not the newly built one.
                    if (oldIntegration.UpdateWith(newIntegration))
                    {
                        _logger.Info($"({product}) Integrated setup updated: {oldIntegration.ToLogString()}");
                        IntegratedSetupChanged?.Invoke(this, new EventArg<IntegratedSetupInfo>(oldIntegration));
                        integrationChanged = true;                        
                    }
                }
            }
            else
            {
                // With no stored entry and no new setup there is nothing to record, and no event
                // is raised.
                if (newIntegration != null)
                {
                    _integrationData.Add(newIntegration);
                    _logger.Info($"({product}) Integrated setup added: {newIntegration.ToLogString()}");
                    IntegratedSetupChanged?.Invoke(this, new EventArg<IntegratedSetupInfo>(newIntegration));
                    integrationChanged = true;
                }
            }

            if (integrationChanged)
            {
                // Repeated checks whose results change nothing do not rewrite the file.
                SaveToFile();
            }
        }

        private IntegratedSetupInfo GetIntegratedSetupInfoForProduct(IProduct product, IProductList productResolver,
            SystemProduct p)
        {
            if (p.Integrated != null)
            {
                var foundProduct = productResolver.ResolveByJabberId(p.Integrated.Jid ?? string.Empty);
                if (foundProduct == null || p.Integrated.Role == null)
                {
                    _logger.Debug(()=>$"No Jid in integrated setup for product {product.ProductInfo}");
                }

                // The role belongs to the partner. Example: product A reports Integrated {Jid: B,
                // Role: Follower}, so A becomes the leader and B the follower. Any other role,
                // including null, makes the resolved partner the leader and A the follower.
                var targetIsLeader = p.Integrated.Role == Role.Follower;
                var leaderProduct = targetIsLeader ? product : foundProduct;
                var followerProduct = targetIsLeader ? foundProduct : product;
                // Returns null when the partner's Jabber ID does not resolve in the product list,
                // so the pair is treated as not integrated.
                if (leaderProduct != null && followerProduct != null)
                {
                    return new IntegratedSetupInfo(leaderProduct, followerProduct);
                }
            }
            return null;
        }

        private IntegratedSetupData LoadFromFile()
        {
            // A missing file, empty text or malformed JSON all lead to empty data instead of
            // making the constructor throw.
            if (_fileSystem.FileExists(IntegratedSetupInfoFileName))
            {
                var jsonText = _fileSystem.ReadTextFromFile(IntegratedSetupInfoFileName);
                if (!string.IsNullOrEmpty(jsonText))
                {
                    try
                    {
                        return JsonSerializer.Deserialize<IntegratedSetupData>(jsonText);
                    }
                    catch (JsonException e)
                    {
                        _logger.Info($"Could not read {IntegratedSetupInfoFileName}, starting with empty data: {e.Message}");
                    }
                }
            }
            return new IntegratedSetupData();
        }

        private void SaveToFile()
        {
            // The whole data set is written each time, replacing the previous file content.
            var json = JsonSerializer.Serialize(_integrationData);
            _fileSystem.SaveTextToFile(IntegratedSetupInfoFileName, json);
        }

        #endregion
    }
}
