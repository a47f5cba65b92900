/*
 * Attaches a newly set up product to a home location managed by DeviceLocationManager, or creates
 * a new location for it. OnExecuteAsync stores the product in a field and then calls
 * AddProductToCurrentLocationAsync, which picks a location first from another connected,
 * non-portable product and otherwise from the cloud's suggested locations. When no location or
 * usable zone is found, AddProductToNewLocationAsync creates a numbered location and publishes a
 * home-created analytics message. A found location has its first zone's serial list updated to
 * include the product.
 */
using OneApp.Core.Enums;
using OneApp.Core.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Location
{
    public class SetProductOnLocationTask : SetupTask<bool>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetProductOnLocationTask));
        /// <summary>
        /// Country code used when a location is created without a code from a cloud suggestion.
        /// </summary>
        private const string DefaultCountryCode = "DK";

        /// <summary>
        /// Set in OnExecuteAsync before AddProductToCurrentLocationAsync runs, which reads it here
        /// instead of taking a parameter.
        /// </summary>
        private IProduct _product;

        private IAppManagers _appManagers;
        private IStorageService _storageService;
        /// <summary>
        /// Both dependencies are wrapped in Lazy, so each is resolved only on first use through the
        /// properties below.
        /// </summary>
        private Lazy<IFeatureFlagManager> _featureFlagManager;
        private Lazy<ITinyMessengerHub> _tinyMessengerHub;

        public SetProductOnLocationTask(IAppManagers appManagers,
            IStorageService storageService,
            IAppLoader appLoader,
            Lazy<IFeatureFlagManager> featureFlagManager,
            Lazy<ITinyMessengerHub> tinyMessengerHub) : base(appLoader)
        {
            _appManagers = appManagers;
            _storageService = storageService;
            _featureFlagManager = featureFlagManager;
            _tinyMessengerHub = tinyMessengerHub;
        }

        private IFeatureFlagManager FeatureFlagManager => _featureFlagManager.Value;

        private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

        protected override async Task OnExecuteAsync(Models.ProductSetup.SetupParameters parameters, Models.ProductSetup.SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            Unfinished.LocationsAndZones.TODO("This handles a case where user may have them disabled, so we skip this check. We need to get this info from cloud somehow");
            // Proceeds only when homes are enabled locally or at least one location is cached;
            // otherwise the product is left alone.
            if (_appManagers.DeviceLocationManager.GetIsHomesEnabledLocally() ||
                _appManagers.DeviceLocationManager.GetAllDeviceLocations().Any())
            {
                _product = parameters.Product;
                await AddProductToCurrentLocationAsync();
            }
        }

        private async Task AddProductToCurrentLocationAsync()
        {
            if (_product == null)
            {
                _logger.Warn("Unable to add product to location - product is null");
                return;
            }

            var locations = _appManagers.DeviceLocationManager.GetAllDeviceLocations();

            // With no cached locations nothing is added, even when the earlier check passed
            // because homes are enabled locally.
            if (locations.Count < 1)
            {
                _logger.Warn("Unable to retrieve locations from cache (none found)");
                return;
            }

            LocationItem? location = null;

            // This product is excluded by serial, so any match is another device that may already
            // sit in some zone.
            var firstOnlineWifiProduct = _appManagers.ProductList.Products.FirstOrDefault(x =>
                x.IsConnected && !x.IsPortableProduct && x.ProductInfo?.Serial != _product.ProductInfo?.Serial);
            if (firstOnlineWifiProduct != null)
            {
                // Picks the first location whose zones list that product's serial, or null if none
                // does.
                location = locations.FirstOrDefault(x =>
                    x.Zones != null &&
                    x.Zones.SelectMany(a => a.ProductSerials).Contains(firstOnlineWifiProduct.ProductInfo?.Serial));
            }
            else
            {
                // Without another online product, the cloud suggestion containing this product's
                // serial decides; if none is found, a new location is made.
                var suggestion = (await _appManagers.DeviceLocationManager.GetSuggestedLocationsAsync())
                    .FirstOrDefault(x => x.ProductSerialNumbers?.Contains(_product.ProductInfo?.Serial) == true);

                if (suggestion == null)
                {
                    _logger.Warn("Unable to find product from FTS in the cloud location suggestions");
                    await AddProductToNewLocationAsync(_product, locations.Count);
                    return;
                }

                // A suggestion with several serials points to the location holding any other
                // serial; with only this product's serial, a new location is made using the
                // suggestion's country code.
                if (suggestion.ProductSerialNumbers?.Count > 1)
                {
                    var nonSelfSerial =
                        suggestion.ProductSerialNumbers.FirstOrDefault(x => x != _product.ProductInfo.Serial);
                    location = locations.FirstOrDefault(x =>
                        x.Zones != null &&
                        x.Zones.SelectMany(a => a.ProductSerials).Contains(nonSelfSerial));
                }
                else
                {
                    await AddProductToNewLocationAsync(_product, locations.Count, suggestion.CountryCode);
                    return;
                }
            }

            if (location == null)
            {
                _logger.Warn("Unable to find appropriate location for product");
                await AddProductToNewLocationAsync(_product, locations.Count);
                return;
            }

            // Only the first zone of the location receives the product.
            var zone = location.Zones?.FirstOrDefault();
            if (zone == null)
            {
                _logger.Warn("Unable to get zone in current location");
                await AddProductToNewLocationAsync(_product, locations.Count);
                return;
            }

            // Serials come from the zone's product objects; a null Products list sends the product
            // to a new location instead.
            var serials = zone.Products?.Select(s => s?.ProductInfo?.Serial).ToList();
            if (serials == null)
            {
                _logger.Warn("Product is null in zone in current location");
                await AddProductToNewLocationAsync(_product, locations.Count);
                return;
            }

            // Prevents a duplicate serial when the product is already in the zone, since the full
            // list is sent to UpdateDevicesAsync.
            if (!serials.Contains(_product.ProductInfo.Serial))
            {
                serials.Add(_product.ProductInfo.Serial);
            }

            var success =
                await _appManagers.DeviceLocationManager.UpdateDevicesAsync(location.Id, zone.Id, serials);

            if (!success)
            {
                _logger.Warn("Failed to update devices list for location");
            }
        }

        /// <summary>
        /// The name joins the localized home text with the current location count; for example, two
        /// existing locations give that text followed by 2.
        /// </summary>
        private async Task AddProductToNewLocationAsync(IProduct product, double locationNumber,
                string countryCode = null)
        {
            var location =
                    await _appManagers.DeviceLocationManager.CreateLocationWithProductsAsync(
                        $"{FeatureResources.RemoteNavigationHome} {locationNumber}",
                        FeatureResources.LocationsDefaultRoomText,
                        new List<IProduct>() { product }, countryCode ?? DefaultCountryCode);

            if (location != null)
            {
                // Published only when creation returned a location.
                TinyMessengerHub.Publish(HomesAnalyticsMessage.HomeCreated(new List<string>() { product?.ProductInfo?.ProductType }, false, true));
            }
        }
    }
}
