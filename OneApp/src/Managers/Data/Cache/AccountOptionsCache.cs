/*
 * Keeps the account's option flags in a file-backed cache and refreshes them from the cloud
 * repository through a CacheRefreshItem. The constructor wires LoadAccountOptionsAsync and
 * UpdateAccountOptionsAsync in as the load and save delegates. It also subscribes to the same
 * RefreshAccountMessage that AccountCache listens to, so a single message reloads both the account
 * and its options. InitializeAsync sets a ten-minute timer and performs the first load. The
 * helper's update event is forwarded as OnItemUpdated.
 */
using System;
using System.Threading.Tasks;
using OneApp.Cloud;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public class AccountOptionsCache : ICache<AccountOptions>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("AccountOptionsCache");

    private const string AccountOptionsStorageKey = "accountOptionsStoragekey-01";
    /// <summary>
    /// 600000 milliseconds, which is ten minutes, applied by InitializeAsync as the timer period.
    /// </summary>
    private const int DefaultTimeOut = 600000;

    private readonly CacheRefreshItem<AccountOptions> _cacheRefresh;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<INetworkService> _networkService;

    public AccountOptionsCache(Lazy<ITinyMessengerHub> messengerHub, Lazy<IRepository> repository, Lazy<IStorageService> storageService,
        Lazy<INetworkService> networkService)
    {
        _messengerHub = messengerHub;
        _repository = repository;
        _storageService = storageService;
        _networkService = networkService;

        var cache = new Cache<AccountOptions>(StorageService, AccountOptionsStorageKey);
        _cacheRefresh = new CacheRefreshItem<AccountOptions>(cache, LoadAccountOptionsAsync, UpdateAccountOptionsAsync);
        MessengerHub.Subscribe<RefreshAccountMessage>(m =>
        {
            // The refresh runs in the background and its failures are only logged; the cached
            // options stay unchanged when the load throws.
            BackgroundTask.RunNonBlocking(_cacheRefresh.UpdateAsync(), ex => _logger.Error(ex, "Exception while updating account options"));
        });
        _cacheRefresh.OnCacheUpdated += HandleCachedItemUpdate;
    }

    public event EventHandler<AccountOptions>? OnItemUpdated;

    private IRepository Repository => _repository.Value;

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private IStorageService StorageService => _storageService.Value;

    private INetworkService NetworkService => _networkService.Value;

    public void Clear()
    {
        _cacheRefresh.Clear();
    }

    public AccountOptions? Get() => _cacheRefresh.Get();

    public Task InitializeAsync()
    {
        _cacheRefresh.TimeOut = DefaultTimeOut;

        return _cacheRefresh.UpdateAsync();
    }

    public Task SetAsync(AccountOptions item)
    {
        // The item is written to the local cache before UpdateAccountOptionsAsync runs, so Get
        // returns it even if the cloud update then fails.
        return _cacheRefresh.SetAsync(item);
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    private async Task<AccountOptions?> LoadAccountOptionsAsync()
    {
        // A null result while offline leaves the cached options untouched in
        // CacheRefreshItem.UpdateAsync.
        if (!NetworkService.IsCloudAvailable)
            return null;

        var options = await Repository.GetAccountOptionsAsync();

        if (options != null)
        {
            // Only these three flags are copied into a fresh AccountOptions, so any other data on
            // the repository result is dropped.
            return new AccountOptions
            {
                AnalyticsEnabled = options.AnalyticsEnabled,
                DranoLorEnabled = options.DranoLorEnabled,
                ProactiveSupport = options.ProactiveSupport
            };
        }

        return null;
    }

    private async Task<bool> UpdateAccountOptionsAsync(AccountOptions accountOptions)
    {
        if (!NetworkService.IsCloudAvailable)
            return false;

        // The bool is returned to CacheRefresh as a Func<T, Task>, which only awaits the task, so
        // a false result is recorded only by the log below.
        var ret = await Repository.UpdateAccountOptionsAsync(accountOptions);

        if (!ret)
        {
            _logger.Error("Failed to update account options cache in the cloud");
        }

        return ret;
    }

    private void HandleCachedItemUpdate(object? sender, CacheUpdateEventArgs<AccountOptions> args)
    {
        // Re-raises the helper's event with just the updated options, keeping the helper as the
        // sender.
        OnItemUpdated?.Invoke(sender, args.UpdatedItem);
    }
}
