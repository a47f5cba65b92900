/*
 * Keeps the user's classic-interface preference in storage and pushes it to products as their
 * primary source-activation experience. The property getter rereads storage on every read. The
 * setter saves the value and, without waiting, sends a modify request to each reachable product
 * that has the UiChange feature. UpdateProductAsync first reads the product's current local UI
 * behaviour, which assigns the property and so triggers that broadcast. It then writes the
 * resulting preference back to the given product. The two Convert overloads translate between the
 * boolean preference and LocalUIBehaviour values.
 */
using System.Linq;
using System.Threading.Tasks;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Base;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Feature;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using SourceActivationExperience = OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation.SourceActivationExperience;
using ProductSoftware = OneApp.Core.Models.Product.ProductSoftware;

namespace OneApp.Dratedex.Managers.Settings
{
    public class DratedexSettingsManager : IASESettingsManager
    {
        private const string DratedexClassicInterfaceSetting = "DratedexClassicInterfaceSetting";
        private static readonly ILogger Logger = LoggerFactory.CreateLogger("DratedexSettingsManager");
        private readonly IAppManagers _appManagers;
        private readonly IStorageService _storageService;
        private bool _isClassicInterfaceEnabled;

        public DratedexSettingsManager(IAppManagers appManagers, IStorageService storageService)
        {
            _appManagers = appManagers;
            _storageService = storageService;
            // Loading here makes the backing field match storage from the start; the returned
            // value is not needed.
            GetClassicInterfaceState();
        }

        public bool IsClassicInterfaceEnabled
        {
            get => GetClassicInterfaceState();
            set => SetClassicInterfaceEnabled(value);
        }

        public async Task<bool> UpdateProductAsync(IProduct product)
        {
            await GetClassicInterfaceStatusFromProduct(product);
            return await UpdateProductBehaviorAsync(product, IsClassicInterfaceEnabled);
        }

        public async Task<bool> GetClassicInterfaceStatusFromProduct(IProduct product)
        {
            var api = GetBnrProduct(product);
            if (api is null)
            {
                return false;
            }

            var response = await (api.ZoneApi?.SourceActivationResource.BuildGetRequest()).ExecuteAsync();
            Logger.Info($"response for SourceActivationResource is {response.Body()}");
            var primaryExperience = response.Body().PrimaryExperience;
            if (primaryExperience != null)
            {
                // Assigning the property goes through SetClassicInterfaceEnabled, so reading one
                // product also saves the preference and starts the background update of every
                // reachable product. When PrimaryExperience is null, the stored value stays as it
                // is and is returned.
                IsClassicInterfaceEnabled = response.IsSuccessful && Convert(product.ProductType.ProductSoftware, primaryExperience.LocalUIBehaviour);
            }

            return IsClassicInterfaceEnabled;
        }

        private void SetClassicInterfaceEnabled(bool isEnabled)
        {
            _isClassicInterfaceEnabled = isEnabled;
            _storageService.SavePreference(DratedexClassicInterfaceSetting, isEnabled);
            // The setter returns before any product request completes, so the stored preference
            // can be ahead of the products' actual state.
            BackgroundTask.RunNonBlocking(UpdateProductsUIBehaviorAsync(isEnabled));
        }

        private bool GetClassicInterfaceState()
        {
            _isClassicInterfaceEnabled = _storageService.LoadPreference(DratedexClassicInterfaceSetting, false);
            return _isClassicInterfaceEnabled;
        }

        private BnrProtocolApi GetBnrProduct(IProduct product)
        {
            return (product as IBnrCapableProduct)?.BnrProtocolApi;
        }

        private async Task UpdateProductsUIBehaviorAsync(bool enabled)
        {
            // Products that are unreachable or lack the UiChange feature are skipped. The requests
            // go out one after another, each awaited before the next starts.
            foreach (var product in _appManagers.ProductList.Products.Where(x => ProductFeatures.UiChange.IsEnabled(x.ProductInfo, x.ProductType) && x.IsReachable))
            {
                await UpdateProductBehaviorAsync(product, enabled);
            }
        }

        private async Task<bool> UpdateProductBehaviorAsync(IProduct product, bool isClassicUiEnabled)
        {
            if (product is DratedexProduct dratedexProduct)
            {
                // The preference is stored as "classic enabled", while the device setting is
                // expressed as "new UI enabled", hence the inversion.
                var newUiEnabled = !isClassicUiEnabled;

                // For example, a Stereo product with classic enabled gets newUiEnabled false and
                // so DoubleTapCycle, while any other product gets LongPressSilence. With classic
                // disabled, both get LongPressJoin. The activation strategy is always Automatic.
                var request = dratedexProduct.BnrProtocolApi.ZoneApi.SourceActivationResource.BuildModifyRequest(new BnrSourceActivation
                {
                    PrimaryExperience = new SourceActivationExperience
                    {
                        ActivationStrategy = ActivationStrategy.Automatic,
                        LocalUIBehaviour = Convert(product.ProductType.ProductSoftware, newUiEnabled)
                    }
                });
                var response = await request.ExecuteAsync();
                Logger.Info($"{product.FriendlyName} migrated to New UI: {response.IsSuccessful}");
                return response.IsSuccessful;
            }

            // Non-DRATEDEX products cannot take this request and count as not updated.
            return false;
        }

        /// <summary>
        /// Stereo products get DoubleTapCycle (the full classic interface) for classic and other
        /// products LongPressSilence (the limited one); both use LongPressJoin for the new interface.
        /// </summary>
        private LocalUIBehaviour Convert(ProductSoftware productSoftware, bool newUiEnabled)
        {
            return productSoftware == ProductSoftware.Stereo
                ? (newUiEnabled ? LocalUIBehaviour.LongPressJoin : LocalUIBehaviour.DoubleTapCycle)
                : (newUiEnabled ? LocalUIBehaviour.LongPressJoin : LocalUIBehaviour.LongPressSilence);
        }

        /// <summary>
        /// Any behaviour other than LongPressJoin counts as classic, for Stereo and other products
        /// alike. For example, DoubleTapCycle and LongPressSilence both yield true.
        /// </summary>
        private bool Convert(ProductSoftware productSoftware, LocalUIBehaviour productUI)
        {
            return productSoftware == ProductSoftware.Stereo
                ? productUI != LocalUIBehaviour.LongPressJoin
                : productUI != LocalUIBehaviour.LongPressJoin;
        }
    }
}
