/*
 * Keeps the user's locations, with their zones and products, in a stored list wrapped by a
 * CacheRefreshCollection, and mirrors changes to the cloud through IRepository. The constructor
 * hands LoadAsync, SaveAsync and UpdateAsync to the refresh collection and subscribes to its
 * update event, which is re-raised as OnCollectionUpdated. Reads go through the refresh
 * collection's Get. Additions, removals and bulk replacements call the repository first and then
 * write the new list back with SetAsync. Location and zone ids come from the cloud and are written
 * onto the passed-in items in place.
 */
using OneApp.Application.Interfaces.Caches;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Cloud.Model;
using OneApp.Core;
using OneApp.Core.Events;
using OneApp.Core.FeatureToggles;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Location;
using OneApp.Logging;
using OneApp.Managers.Data.Models;
using System.Collections.Immutable;

namespace OneApp.Managers.Data.Cache;

public class LocationCache : ICollectionCache<LocationItem>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(LocationCache));
    private const string StorageKey = "locations";
    private readonly IRepository _repository;
    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;

    /// <summary>
    /// Every read and write of the cached list in this class goes through this object; the
    /// CachedCollection built in the constructor is not kept.
    /// </summary>
    private readonly CacheRefreshCollection<ComparableList<LocationItem>, LocationItem> _cacheRefresh;

    public event EventHandler OnCollectionUpdated;

    public LocationCache(IRepository repository, IAppManagers appManagers, IAppServices appServices)
    {
        _repository = repository;
        _appManagers = appManagers;
        _appServices = appServices;
        var cachedCollection =
            new CachedCollection<LocationItem, ComparableList<LocationItem>>(_appServices.Storage, StorageKey);

        _cacheRefresh = new CacheRefreshCollection<ComparableList<LocationItem>, LocationItem>(cachedCollection,
            LoadAsync, SaveAsync, UpdateAsync);

        _cacheRefresh.OnCacheUpdated += CacheRefreshOnOnCacheUpdated;
    }

    /// <summary>
    /// Any update the refresh collection reports becomes a plain OnCollectionUpdated with empty
    /// event args.
    /// </summary>
    private void CacheRefreshOnOnCacheUpdated(object sender, CacheUpdateEventArgs<ComparableList<LocationItem>> args)
    {
        UpdateImmutable();
    }

    /// <summary>
    /// Prefers what is already cached, then the cloud. It returns an empty list when the cache is
    /// empty and the cloud is offline or returns nothing. Only a non-empty cloud result sets the
    /// LocationsAndZones preference and is written to the cache.
    /// </summary>
    private async Task<ComparableList<LocationItem>> LoadAsync()
    {
        var items = _cacheRefresh.Get();

        if (items != null && items.Any())
        {
            return new ComparableList<LocationItem>(items);
        }

        if (!_appServices.Network.IsCloudAvailable)
        {
            return new ComparableList<LocationItem>(new List<LocationItem>());
        }

        var remoteItems = await GetItemsFromCloudAsync();

        if (remoteItems != null && remoteItems.Any())
        {
            _appServices.Storage.SavePreference("LocationsAndZones", true);

            var listOfItems = new ComparableList<LocationItem>(remoteItems);

            await _cacheRefresh.SetAsync(listOfItems);

            return listOfItems;
        }

        return new ComparableList<LocationItem>(new List<LocationItem>());
    }

    /// <summary>
    /// Pushes the location, then each zone, then that zone's serials, awaiting each call in turn.
    /// It returns true once all calls finish; a repository exception propagates to the caller
    /// rather than yielding false.
    /// </summary>
    private async Task<bool> UpdateAsync(LocationItem item)
    {
        await _repository.UpdateUserLocationAsync(item.Id, item);

        if (item.Zones != null)
        {
            foreach (var zone in item.Zones)
            {
                await _repository.UpdateZoneInUserLocationAsync(item.Id, zone.Id, zone);

                if (zone.ProductSerials != null)
                {
                    await _repository.AddDevicesToZoneInUserLocatioAsync(item.Id, zone.Id, zone.ProductSerials);
                }
            }
        }

        return true;
    }

    private Task SaveAsync(ComparableList<LocationItem> list)
    {
        return Task.FromResult(0);
    }

    private void UpdateImmutable()
    {
        var items = _cacheRefresh.Get();
        OnCollectionUpdated?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Turns each remote Id into a string for the LocationItem and fills zone Products before
    /// returning the item.
    /// </summary>
    private async Task<List<LocationItem>> GetItemsFromCloudAsync()
    {
        var remoteItems = (await _repository.GetDeviceLocationsAsync()).Select(x =>
        {
            var locItem = new LocationItem(x.Id.ToString(), x.Name, x.CountryCode);
            locItem.Zones = ResovleProducts(x.Zones);
            locItem.Metadata = x.Metadata;
            return locItem;
        }).ToList();

        return remoteItems;
    }

    /// <summary>
    /// Fills each zone's Products from its serial numbers. Serials that don't resolve are skipped,
    /// so Products can hold fewer entries than ProductSerials. A zone whose ProductSerials is null
    /// is treated as having no serials.
    /// </summary>
    private List<ZoneItem> ResovleProducts(List<ZoneItem> zones)
    {
        if (zones == null)
        {
            return null;
        }

        foreach (var zone in zones)
        {
            foreach (var serial in zone.ProductSerials ?? new List<string>())
            {
                var product = _appManagers.ProductList.ResolveBySerialNumber(serial);
                // Products is created only when the zone has at least one serial, so a zone with
                // no serials keeps whatever Products it had, possibly null.
                zone.Products ??= new List<IProduct>();

                if (product != null)
                {
                    zone.Products.Add(product);
                }
            }
        }

        return zones;
    }

    #region Interface implementation

    public int Count
    {
        get
        {
            // A null cached list counts as zero.
            var items = _cacheRefresh.Get();
            return items?.Count() ?? 0;
        }
    }

    /// <summary>
    /// The cloud create comes first; only a returned location is appended and written back. If
    /// creation fails, the caller's own item is returned and the cache is untouched.
    /// </summary>
    public async Task<LocationItem> AddAsync(LocationItem item)
    {
        var locations = _cacheRefresh.Get() ?? new ComparableList<LocationItem>();
        var location = await AddLocationAsync(item);

        if (location != null)
        {
            locations.Add(location);
            await _cacheRefresh.SetAsync(locations);
        }

        return location ?? item;
    }

    public void Clear()
    {
        _cacheRefresh.Clear();
    }

    public ImmutableList<LocationItem> Get()
    {
        var locations = _cacheRefresh.Get();
        // Never returns null: a missing cached list becomes an empty immutable list.
        return locations?.ToImmutableList() ?? new List<LocationItem>().ToImmutableList();
    }

    public async Task InitializeAsync()
    {
        await LoadAsync();
    }

    public Task PushAsync()
    {
        return _cacheRefresh.CheckForDirtyAsync();
    }

    /// <summary>
    /// Unlike LoadAsync, this writes the cloud result even when it is empty, replacing whatever was
    /// cached.
    /// </summary>
    public async Task RefreshFromSourceAsync()
    {
        var items = await GetItemsFromCloudAsync();
        items ??= new List<LocationItem>();
        await _cacheRefresh.SetAsync(new ComparableList<LocationItem>(items));
    }

    public async Task<bool> RemoveAsync(LocationItem location, string reason = "")
    {
        try
        {
            var items = Get();
            // The cloud delete runs before the local removal, so a failing delete jumps to the
            // catch, leaves the cache unchanged and returns false.
            await _repository.DeleteUserLocationAsync(location.Id);
            // ImmutableList.Remove returns a new list, and this copy is written back to the
            // cache.
            items = items.Remove(location);
            // Remove matches by LocationItem equality; if nothing matches, the unchanged list is
            // still written back.
            await _cacheRefresh.SetAsync(new ComparableList<LocationItem>(items.ToList()));
            return true;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed removing location item");
        }

        return false;
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    /// <summary>
    /// All cloud locations are deleted, then each item is recreated, which sets new location and
    /// zone ids on the items themselves. The cache write comes last so it stores items carrying
    /// those ids.
    /// </summary>
    public async Task UpdateLocallyAndMakeRequestToCloudAsync(List<LocationItem> items,
        bool shouldUpdateOrder = false)
    {
        await _repository.DeleteAllUserLocationsAsync();
        foreach (var locationItem in items)
        {
            await AddLocationAsync(locationItem);
        }

        await _cacheRefresh.SetAsync(new ComparableList<LocationItem>(items));
    }

    /// <summary>
    /// With no serials it returns false without calling the repository; otherwise it returns the
    /// repository's result.
    /// </summary>
    private async Task<bool> AddProductsToZone(string locationId, string zoneId, List<string> serialNumbers)
    {
        if (serialNumbers == null)
        {
            return false;
        }

        return await _repository.AddDevicesToZoneInUserLocatioAsync(locationId, zoneId, serialNumbers);
    }

    /// <summary>
    /// Each zone is created under the new location id, gets its serials attached, then takes the
    /// cloud id. A zone whose creation returns null keeps its old Id and gets no serials.
    /// </summary>
    private async Task AddZonesToLocationAsync(string locationId, LocationItem locationItem)
    {
        if (locationItem.Zones == null)
        {
            return;
        }

        var zones = locationItem.Zones;
        foreach (var zone in zones)
        {
            var createdZone = await _repository.CreateZoneInLocationAsync(locationId, zone.Name,
                zone.Metadata ?? new Dictionary<string, string>());
            if (createdZone != null)
            {
                await AddProductsToZone(locationId, createdZone.Id.ToString(), zone.ProductSerials);
                zone.Id = createdZone.Id.ToString();
            }
        }
    }

    /// <summary>
    /// Returns null when the cloud create returns nothing; otherwise returns the same item with its
    /// Id set and its zones created.
    /// </summary>
    private async Task<LocationItem> AddLocationAsync(LocationItem item)
    {
        var userLocation = await _repository.CreateUserLocationAsync(item.Name, item.CountryCode,
            item.Metadata ?? new Dictionary<string, string>());
        if (userLocation != null)
        {
            item.Id = userLocation.Id.ToString();
            await AddZonesToLocationAsync(userLocation.Id.ToString(), item);
            return item;
        }

        return null;
    }

    #endregion
}
