/*
 * Keeps the user's homes (locations), their zones and the products assigned to them, reading
 * through a collection cache and writing through the repository, after which the cache is
 * refreshed, pushed or updated. The constructor subscribes to messenger messages, so a restored
 * internet connection triggers a refresh and sign-out clears the cache. InitializeAsync attaches
 * network handlers and reloads the cache. The two listing methods mark exactly one location as
 * selected and store the list in _lastKnowLocations. The connectivity handler searches that stored
 * list for a location whose saved Wi-Fi SSID matches the current network, so it finds nothing
 * until a listing method has run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Caches;
using OneApp.Cloud.PublicModels.Location;
using OneApp.Core.Constants;
using OneApp.Core.Helpers;
using OneApp.Core.Models.Location;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Interfaces;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Entity;
using OneApp.Core.Models.HeatSources;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;
using OneApp.Utilities.Time;
using OneApp.Strings;

namespace OneApp.Managers
{
	public class DeviceLocationManager : IDeviceLocationManager
    {
		private static readonly ILogger _logger = LoggerFactory.CreateLogger("DeviceLocationManager");
		private readonly ICollectionCache<LocationItem> _locationCache;
		private readonly IRepository _repository;
		private readonly IAppManagers _appManagers;

		private readonly INetworkPlatformAdapter _networkAdapter;
		private readonly INotificationManager _notificationMAnager;
        private readonly IStorageService _storageService;
        private readonly ITinyMessengerHub _tinyMessengerHub;

		/// <summary>
		/// Metadata key for the Wi-Fi SSID; CreateLocationWithProductsAsync writes it and
		/// ContainsSsid reads it.
		/// </summary>
		private const string MetadataSsidKey = "ssid";
		private const string MetadataCountryCodeKey = "CountryCode";

        public DeviceLocationManager(IRepository repository, IAppManagers appManagers, 
                                     INetworkPlatformAdapter networkAdapter, INotificationManager notificationManager, 
                                     ICollectionCache<LocationItem> locationCache, ITinyMessengerHub tinyMessengerHub, IStorageService storageService)
        {
			_repository = repository;
			_appManagers = appManagers;
            _networkAdapter = networkAdapter;
            _notificationMAnager = notificationManager;
            _storageService = storageService;

            _locationCache = locationCache;
            _storageService = storageService;

            _tinyMessengerHub = tinyMessengerHub;
            // These subscriptions are made at construction, so reconnect refreshes and sign-out
            // clearing work even before InitializeAsync is called.
            tinyMessengerHub.Subscribe<InternetReestablishedMessage>(InternetReistablishedMessageReceived);
            tinyMessengerHub.Subscribe<SignedOutMessage>(_ => OnSignedOut());
        }

		public event EventHandler OnInternetConnectionEstablished;
        public event EventHandler OnRefreshDeviceLocations;

        /// <summary>
        /// Snapshot of the last list returned by either listing method; it stays null until one of
        /// them runs.
        /// </summary>
        private List<LocationItem> _lastKnowLocations;

        public async Task InitializeAsync()
        {
            // Network handlers are attached again on every call to this method.
            StartListening();

            _locationCache.Clear();
            await _locationCache.InitializeAsync();
        }

		public List<LocationItem> GetAllDeviceLocations()
        {
            var currentlyCachedLocations = _locationCache.Get();

            // An empty cache returns early and leaves _lastKnowLocations as it was.
            if (currentlyCachedLocations.IsEmpty)
            {
                return new List<LocationItem>();
            }

            //unselect everything
            currentlyCachedLocations.ForEach(x =>
            {
                x.IsSelected = false;
            });

            var selectedProduct = _appManagers.ProductManager.SelectedProduct;
            // A location matches when any of its zones lists the selected product's serial; for
            // example, if the serial is "A1" and the second location has a zone with ["B2","A1"],
            // that location is selected. A null Zones list compares as not true, and if no product
            // is selected or none matches, the first location is selected instead.
            var selectedLocation = currentlyCachedLocations.FirstOrDefault(x => x.Zones?.SelectMany(z => z.ProductSerials).Contains(selectedProduct?.ProductInfo?.Serial) == true);
            if (selectedLocation != null)
            {
                selectedLocation.IsSelected = true;
            }
            else
            {
                var firstLocation = currentlyCachedLocations.FirstOrDefault();
                if (firstLocation != null)
                {
                    firstLocation.IsSelected = true;
                }
            }

            // Stored for the SSID lookup in NetworkAdapter_ConnectivityChanged.
            _lastKnowLocations = currentlyCachedLocations.ToList();
            return currentlyCachedLocations.ToList();
        }

                /// <summary>
                /// Works like GetAllDeviceLocations but appends a synthetic home holding every
                /// unzoned product. GetAllProductsNotInHome itself calls GetAllDeviceLocations,
                /// which resets selection and the snapshot; this method then repeats selection over
                /// the extended list, so the synthetic home is selected when the selected product
                /// sits in no zone.
                /// </summary>
                public List<LocationItem> GetAllDeviceLocationsWithGhostHome()
        {
            var currentlyCachedLocations = _locationCache.Get();

            if (currentlyCachedLocations.IsEmpty)
                return new List<LocationItem>();

            var locations = new List<LocationItem>();
            currentlyCachedLocations.ForEach(x => locations.Add(x));

            var notInHome = GetAllProductsNotInHome();
            // The synthetic home is built fresh on each call, only when at least one product is
            // unzoned, and is not added to the cache.
            if (notInHome.Any()) locations.Add(new LocationItem("notInHome", FeatureResources.HomesNotInHome, string.Empty)
            {
                Zones = new List<ZoneItem>()
                {
                    new ZoneItem("notInHome", Unfinished.NewHomePage.Text("Not in home"))
                    {
                        ProductSerials = notInHome?.Select(x => x.ProductInfo.Serial).ToList(),
                        Products = notInHome?.ToList()
                    }
                }
            });

            locations.ForEach(x => x.IsSelected = false);
            var selectedProduct = _appManagers.ProductManager.SelectedProduct;
            var selectedLocation = locations.FirstOrDefault(x =>
                x.Zones?.SelectMany(z => z.ProductSerials)
                                .Contains(selectedProduct?.ProductInfo?.Serial) == true);

            if (selectedLocation != null)
                selectedLocation.IsSelected = true;
            else
            {
                var firstLocation = locations.FirstOrDefault();
                if (firstLocation != null) firstLocation.IsSelected = true;
            }

            _lastKnowLocations = locations.ToList();
            return locations.ToList();
        }

        public async Task RefreshDeviceLocationsAsync()
        {
            // The refresh event is raised only after the cache reload has finished.
            await _locationCache.RefreshFromSourceAsync();

            OnRefreshDeviceLocations?.Invoke(this, EventArgs.Empty);
        }

        public LocationItem GetDeviceLocation(string id)
        {
            var locations = _locationCache.Get();
            _logger.Debug(() => "HOMES in cache: \n" + String.Join("\n, ", locations.Select(x => x.Id)));
			// Ids are compared by their string form with ordinal, case-sensitive equality; null is
			// returned when no id matches.
			return locations?.FirstOrDefault(x => x.Id.ToString().Equals(id));
		}

		public async Task<List<SuggestedLocationItem>> GetSuggestedLocationsAsync()
        {
            try
            {
				var suggestedLocations = await _repository.GetDeviceGroupingsAsync();
                return suggestedLocations.ToList();
			}
            catch (Exception ex)
            {
                _logger.Debug(() => $"Unable to get suggested locations {ex}");
				return new List<SuggestedLocationItem>();
			}
		}
		
        public async Task<LocationItem> CreateLocationWithProductsAsync(string location, string zoneName, List<IProduct> products, 
			string countryCode, bool storeWifiSsid = false, bool suggestedLocaiton = false)
		{
			try
			{
				var metaData = new Dictionary<string, string>();
				if (storeWifiSsid)
				{
					// The SSID is taken from the network connected at creation time.
					var currentSsid = _networkAdapter.NetworkInfo.Ssid;
					metaData.Add(MetadataSsidKey, currentSsid);
				}

                if (suggestedLocaiton)
                {
					// Serializing the true flag stores the JSON text "true" under this key.
					metaData.Add("suggestedLocaiton", JsonSerializer.Serialize(suggestedLocaiton));
				}

				// The location name is used as both its id and its name, and the new location
				// always starts with a single zone holding all given products.
				var newLocation = new LocationItem(location, location, countryCode)
				{
					Metadata = metaData,
					CountryCode = countryCode,
					Zones = new List<ZoneItem>()
					{
						new ZoneItem(zoneName)
						{
							Products = products,
						ProductSerials = products.Select(x => x.ProductInfo.Serial).ToList()
						}
					}
				};

                return await _locationCache.AddAsync(newLocation);
			}
			catch (Exception e)
			{
				_logger.Warn("Unable to create location with products " + e.Message);
				return null;
			}
		}

		public async Task UpdateLocationAsync(LocationItem itemToUpdate) 
        {
            try
            {
                // Only the first zone is synchronized; a location with no zones returns without
                // any calls.
                var zone = itemToUpdate.Zones?.FirstOrDefault();
                if (zone is null)
                {
                    return;
                }

                // Zone devices are assigned first (which also refreshes the cache), then the
                // location record is updated, and finally the item is marked and pushed.
                await UpdateDevicesAsync(itemToUpdate.Id, zone.Id, zone.ProductSerials);
                await _repository.UpdateUserLocationAsync(itemToUpdate.Id, itemToUpdate);

                itemToUpdate.RegisterForSynchronization();
                await _locationCache.PushAsync();                
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failed to update location");
            }
        }

        /// <summary>
        /// Handles three cases: a zone holding several products loses just this one; a location
        /// whose zones hold at most one product in total is deleted; otherwise a zone holding only
        /// this product is deleted. An unknown serial leaves location and zone null, every
        /// comparison fails, and false is returned.
        /// </summary>
        public async Task<bool> RemoveProductFromZoneAsync(string productSerial)
        {
            try
            {
                //find location and zone that contain products
                var location = _locationCache.Get()?.FirstOrDefault(x => x.Zones?.SelectMany(x => x.ProductSerials).Contains(productSerial) == true);
                var zone = location?.Zones?.FirstOrDefault(x => x.ProductSerials?.Contains(productSerial) == true);
                
                // For example, a zone with products [A, B] losing A keeps [B], and the zone's
                // device list is then sent as [B].
                if (zone?.Products?.Count > 1) // there are more than one product in a zone so just remove this one
                {
                    zone.ProductSerials?.RemoveAll(x => x == productSerial);
                    zone.Products?.RemoveAll(x => x.ProductInfo.Serial == productSerial);

                    await _locationCache.RefreshFromSourceAsync();
                
                    return await UpdateDevicesAsync(location.Id, zone.Id, zone.ProductSerials);
                }
                else
                {
                    // The total counts products across all zones of the location, not just the
                    // matching zone.
                    if (location?.Zones?.SelectMany(x => x.Products)?.Count() <= 1) //delete location and zone
                    {
                        //analytics
                        var lastProductType = (location?.Zones ?? new List<ZoneItem>())
                            .SelectMany(z => z?.Products ?? new List<IProduct>())
                            .Select(p => p?.ProductInfo)
                            .Select(x => x?.ProductType)
                            .OfType<string>()
                            .FirstOrDefault();
                        _tinyMessengerHub.Publish(HomesAnalyticsMessage.HomeDeleted(new() { lastProductType }));
                        
                        return await _locationCache.RemoveAsync(location);
                    }
                    else //delete just zone
                    {
                        if (zone?.Products?.Count == 1)
                        {                            
                            // Reached only when the location still holds other products in other
                            // zones.
                            return await RemoveZoneAsync(location, zone);
                        }
                    }
                }                
                return false;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failed to remove product from zones/location with serialnumber: {productSerial}");
                return false;
            }
        }

		public async Task<bool> UpdateDevicesAsync(string locationId, string zoneId, List<string> products)
		{
			// All three arguments must be non-null; otherwise false is returned without contacting
			// the repository.
			if (products != null && locationId != null && zoneId != null)
			{
				var result = await _repository.AddDevicesToZoneInUserLocatioAsync(locationId, zoneId, products);
				// The cache is refreshed whatever the repository result is.
				await _locationCache.RefreshFromSourceAsync();

				return result;
			}

			return false;
		}

		/// <summary>
		/// Gets whether or not location and zones is enabled. Used for offline purposes.
		/// </summary>
		public bool GetIsHomesEnabledLocally()
		{
			// Reads a locally stored preference that defaults to false when it has never been
			// saved.
			return _storageService.LoadPreference("LocationsAndZones", false);
		}

        /// <summary>
        /// Callers cannot await this method; errors are logged, and the cache is cleared only after
        /// the repository delete has completed.
        /// </summary>
        public async void DeleteAllLocations()
        {
            try
            {
                await _repository.DeleteAllUserLocationsAsync();
                _locationCache.Clear();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to delete all locations");
            }
        }

		public async Task<bool> DeleteLocationAsync(string locationId)
		{
			var location = GetDeviceLocation(locationId);
			if (location != null)
			{
				await _locationCache.RemoveAsync(location);
				// True is returned once removal completes, whatever RemoveAsync returns; false
				// only means the id was not in the cache.
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns products that are not portable, have a non-blank serial and appear in no zone;
		/// for example, zoned A, unzoned B and unzoned portable C give [B]. Calling it also resets
		/// selection and the snapshot through GetAllDeviceLocations.
		/// </summary>
		public List<IProduct> GetAllProductsNotInHome()
		{
			var locations = GetAllDeviceLocations();

			var assignedProducts = _appManagers.ProductManager.AllProducts;

			var zonedProductSerials = locations
				.SelectMany(h => h?.Zones ?? new List<ZoneItem>())
				.SelectMany(z => z?.ProductSerials ?? new List<string>())
				.Where(s => !string.IsNullOrWhiteSpace(s))
				.ToList();

			// Products not in home zones, excluding portable products
			var unzonedProducts = assignedProducts
				.Where(p => p != null && !p.IsPortableProduct)
				.Where(p => !string.IsNullOrWhiteSpace(p.ProductInfo?.Serial))
				.Where(p => !zonedProductSerials.Contains(p.ProductInfo.Serial))
				.ToList();

			return unzonedProducts;
		}

				private async Task<bool> RemoveZoneAsync(LocationItem location, ZoneItem zone)
        {
            try
            {
                // The zone is dropped from its home, and the cache is then written with that home
                // and its remaining zones kept.
                var allLocations = _locationCache.Get();

                // The repository delete runs before the local change, so if it throws, the zone
                // stays in place and false is returned.
                await _repository.DeleteZoneInUserLocationAsync(location.Id, zone.Id);
                location.Zones?.Remove(zone);
                await _locationCache.UpdateLocallyAndMakeRequestToCloudAsync(allLocations.ToList());

                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed removing location item");
                return false;
            }
        }

        void StartListening()
        {
            _logger.Debug(() => "Start listening");
            // Only connectivity changes act on locations; interface changes are just logged.
            _networkAdapter.ConnectivityChanged += NetworkAdapter_ConnectivityChanged;
            _networkAdapter.ConnectionInterfaceChanged += NetworkAdapter_ConnectionInterfaceChanged;
        }

		void NetworkAdapter_ConnectionInterfaceChanged(object sender, EventArgs e)
		{
            var wifiInfo = _networkAdapter.NetworkInfo;
            _logger.Debug(()=> "NetworkAdapter_ConnectionInterfaceChanged " + wifiInfo.Ssid);
		}

		void NetworkAdapter_ConnectivityChanged(object sender, EventArgs e)
		{
            try
            {
				var wifi = _networkAdapter.NetworkInfo;
				_logger.Debug(()=> "NetworkAdapter_ConnectivityChanged " + wifi.Ssid);

				// On connecting, the first stored location whose saved SSID equals the current one
				// is announced; errors only produce a warning.
				if (_networkAdapter.IsConnected)
                {
                    var location = _lastKnowLocations?.FirstOrDefault((x) => ContainsSsid(x, wifi.Ssid));

                    if (location != null)
                    {
                        _notificationMAnager.ShowNotification(new NotificationMessage($"Location is now {location.Name}", NotificationType.Success));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warn("Unable to get location " + ex.Message);
            }
		}

        /// <summary>
        /// Ordinal string equality; a location without metadata, without the key or with a null
        /// stored SSID never matches.
        /// </summary>
        bool ContainsSsid(LocationItem x, string ssid)
        {
            string embeddedSsid = null;
            if (x.Metadata?.TryGetValue(MetadataSsidKey, out embeddedSsid) == true)
            {
                return embeddedSsid?.Equals(ssid) == true;
            }

            return false;

        }

		void OnSignedOut()
		{
            // Only the cache is cleared; _lastKnowLocations keeps the previous snapshot.
            _locationCache.Clear();
		}

		async void InternetReistablishedMessageReceived(InternetReestablishedMessage message)
		{
			// If the refresh throws, the connection event is not raised.
			await RefreshDeviceLocationsAsync();
			OnInternetConnectionEstablished?.Invoke(this, EventArgs.Empty);
		}
    }
}
