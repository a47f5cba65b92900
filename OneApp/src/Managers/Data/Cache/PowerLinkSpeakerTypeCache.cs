/*
 * Supplies the PowerLink speaker types from three sources in turn: storage under a fixed key, the
 * cloud, and a bundled JSON asset. InitializeAsync runs the load once per instance behind an async
 * lock and keeps the result in _productTypes. GetAll serves that field and refills it from storage
 * when it is null or the shared empty list. AddCloudInformation is called on the list each time it
 * is rebuilt. Repository and network are Lazy and only the storage service is resolved in the
 * constructor.
 */
using Microsoft.Maui.Storage;
using OneApp.Application.Factories;
using OneApp.Cloud;
using OneApp.Core;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Core.Mvvm.Commands;
using OneApp.Core.Interfaces.PowerLink;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Text.Json;

namespace OneApp.Managers.Data.Cache;

internal class PowerLinkSpeakerTypeCache : IPowerLinkSpeakerTypeCache
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PowerLinkSpeakerTypeCache));
    private const string StorageKey = "powerlinkspeakertypesV1";
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<INetworkService> _networkService;

    private readonly AsyncLock _initializationLock = new();
    private readonly CachedCollection<PowerLinkSpeakerType, ComparableList<PowerLinkSpeakerType>> _cache;
    private readonly Lock _lock = new();
    /// <summary>
    /// Lets the first load return stored types without a network call; it flips only when stored
    /// types were found.
    /// </summary>
    private bool _firstRun = true;
    private bool _isInitialized;

    private ImmutableList<PowerLinkSpeakerType> _productTypes;

    public PowerLinkSpeakerTypeCache(Lazy<IRepository> repository, Lazy<IStorageService> storageService,
        Lazy<INetworkService> networkService)
    {
        _repository = repository;
        _networkService = networkService;
        _cache =
            new CachedCollection<PowerLinkSpeakerType, ComparableList<PowerLinkSpeakerType>>(storageService.Value,
                StorageKey);
    }

    private INetworkService NetworkService => _networkService.Value;
    private IRepository Repository => _repository.Value;

    public ImmutableList<PowerLinkSpeakerType> GetAll()
    {
        using (_lock.EnterScope())
        {
            // The comparison with Empty is by reference, so it matches the shared empty instance
            // assigned below when storage holds nothing.
            if (_productTypes == null || _productTypes == ImmutableList<PowerLinkSpeakerType>.Empty)
            {
                var json = _cache.Get();
                _productTypes = json != null ? json.ToImmutableList() : ImmutableList<PowerLinkSpeakerType>.Empty;
                PowerLinkSpeakerTypeFactory.AddCloudInformation(_productTypes);
            }
        }

        return _productTypes;
    }

    public async Task InitializeAsync()
    {
        // Checked twice: the outer check skips the lock after initialization, and the inner one
        // stops a caller that waited on the lock from loading again.
        if (_isInitialized)
        {
            return;
        }

        using (await _initializationLock.LockAsync())
        {
            if (_isInitialized)
            {
                return;
            }

            var products = await LoadAsync();
            _productTypes = products?.ToImmutableList() ?? [];
            PowerLinkSpeakerTypeFactory.AddCloudInformation(_productTypes);
            _isInitialized = true;
        }
    }

    private async Task<ComparableList<PowerLinkSpeakerType>> LoadAsync()
    {
        var productTypes = GetAll();

        if (productTypes?.Any() == true && _firstRun)
        {
            _firstRun = false;
            var items = new ComparableList<PowerLinkSpeakerType>();

            foreach (var type in productTypes)
            {
                items.Add(type);
            }

            return items;
        }

        // When offline, or when the cloud returns nothing, the fallback supplies the result; only
        // a non-empty cloud list is written to storage.
        if (!NetworkService.IsCloudAvailable)
        {
            return await GetFallbackPowerLinkSpeakerTypesAsync();
        }

        var cloudProductTypes = await Repository.GetPowerLinkSpeakerDataBulkAsync();

        if (cloudProductTypes != null && cloudProductTypes.Any())
        {
            var result = new ComparableList<PowerLinkSpeakerType>(cloudProductTypes);

            _cache.Set(result);

            return result;
        }

        return await GetFallbackPowerLinkSpeakerTypesAsync();
    }

    private async Task<ComparableList<PowerLinkSpeakerType>> GetFallbackPowerLinkSpeakerTypesAsync()
    {
        var productTypes = GetAll();

        // The bundled asset is used when nothing is stored or any stored type lacks TypeNumbers.
        // For example, three stored types with one missing TypeNumbers yield the asset's list in
        // place of all three. The fallback is never written to storage.
        if (productTypes?.Any() != true || productTypes.Any(x => x?.TypeNumbers?.Any() != true))
        {
            try
            {
                // An unreadable asset arrives as an empty string, which JsonSerializer rejects
                // with an exception, so the catch logs and returns null.
                var json = await GetAssetsTextAsync("PowerLinkSpeakers.json");
                var types = JsonSerializer.Deserialize<List<PowerLinkSpeakerType>>(json);

                if (types != null)
                {
                    var result = new ComparableList<PowerLinkSpeakerType>();

                    foreach (var type in types)
                    {
                        result.Add(type);
                    }

                    return result;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Couldn't load type fallback");
                return null;
            }
        }

        // Reached when the stored types are complete or the asset deserialized to null; the stored
        // types are then copied as they are.
        if (productTypes != null)
        {
            var result = new ComparableList<PowerLinkSpeakerType>();

            foreach (var type in productTypes)
            {
                result.Add(type);
            }

            return result;
        }

        return null;
    }

    /// <summary>
    /// Returns the whole text of a file packaged with the app, or an empty string if opening or
    /// reading fails.
    /// </summary>
    private async Task<string> GetAssetsTextAsync(string assetsName)
    {
        try
        {
            await using var stream = await FileSystem.OpenAppPackageFileAsync(assetsName);
            using var streamReader = new StreamReader(stream);
            return streamReader.ReadToEnd();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
