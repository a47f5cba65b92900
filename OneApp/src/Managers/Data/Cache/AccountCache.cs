/*
 * Keeps the signed-in account in a file-backed cache and refreshes it from the cloud repository
 * through a CacheRefreshItem. The constructor builds a Cache under a fixed storage key, hands
 * LoadAccountAsync and SaveAccountAsync to the refresh helper as its load and save delegates, and
 * subscribes to RefreshAccountMessage so that each message starts a background reload. The
 * helper's update event is re-raised as OnItemUpdated. InitializeAsync sets the timer period and
 * runs the first load, while SetAsync adjusts country and language codes before storing and
 * pushing the account.
 */
using System;
using System.Threading.Tasks;
using OneApp.Cloud;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Managers.Data.Cache;

public class AccountCache : ICache<Account>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("AccountCache");
    private const string AccountStorageKey = "accountstoragekey-01";
    /// <summary>
    /// 600000 milliseconds, which is ten minutes, used by InitializeAsync as the period of the
    /// timer that pushes pending edits.
    /// </summary>
    private const int DefaultTimeOut = 600000;

    private readonly CacheRefreshItem<Account> _cacheRefresh;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<INetworkService> _networkService;
    private readonly Lazy<ILanguageProvider> _languageProvider;

    public AccountCache(Lazy<ITinyMessengerHub> messengerHub, Lazy<IRepository> repository, Lazy<IStorageService> storageServive,
        Lazy<INetworkService> networkService,
        Lazy<ILanguageProvider> languageProvider)
    {
        _messengerHub = messengerHub;
        _repository = repository;
        _storageService = storageServive;
        _networkService = networkService;
        _languageProvider = languageProvider;

        // The StorageService and MessengerHub properties are read inside the constructor, so those
        // two lazy dependencies are resolved here rather than on first use.
        var cache = new Cache<Account>(StorageService, AccountStorageKey);

        _cacheRefresh = new CacheRefreshItem<Account>(cache, LoadAccountAsync, SaveAccountAsync);
        MessengerHub.Subscribe<RefreshAccountMessage>(m =>
        {
            // The reload is not awaited and exceptions are only logged; a failed load leaves the
            // previously cached account in place.
            BackgroundTask.RunNonBlocking(_cacheRefresh.UpdateAsync(), ex => _logger.Error(ex, "Exception while updating account"));
        });
        _cacheRefresh.OnCacheUpdated += HandleCachedItemUpdated;
    }

    public event EventHandler<Account>? OnItemUpdated;

    private IRepository Repository => _repository.Value;

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private IStorageService StorageService => _storageService.Value;

    private INetworkService NetworkService => _networkService.Value;

    public Task InitializeAsync()
    {
        // Assigning TimeOut starts the periodic CheckForDirtyAsync timer; assigning the value it
        // already has leaves the running timer untouched.
        _cacheRefresh.TimeOut = DefaultTimeOut;

        return _cacheRefresh.UpdateAsync();
    }

    public void SetUpdateTime(int updateTime)
    {
        _cacheRefresh.TimeOut = updateTime;
    }

    public Account? Get()
    {
        return _cacheRefresh.Get();
    }

    public void Clear()
    {
        _cacheRefresh.Clear();
    }

    public Task SetAsync(Account item)
    {
        if (item is not null)
        {
            // A null item skips the code adjustment but is still passed on to the refresh helper.
            item.AdjustCountryAndLanguageCodes(_languageProvider.Value, "us", "en");
        }

        return _cacheRefresh.SetAsync(item);
    }

    private async Task<Account?> LoadAccountAsync()
    {
        // Returning null while offline tells CacheRefreshItem.UpdateAsync that nothing was loaded,
        // so the cached account stays as it was.
        if (!NetworkService.IsCloudAvailable)
            return null;

        var account = await Repository.GetAccountAppInfoAsync();

        // Both the account info and the contact must be present; if either is missing, the load
        // counts as no result.
        if (account?.Account is AccountInfo a && account.Contact is ContactInfo c)
        {
            return new Account(a.Id, a.Email) { Created = a.Created, ContactInfo = c };
        }

        return null;
    }

    private async Task SaveAccountAsync(Account account)
    {
        // Offline or with a null account, this returns without contacting the repository.
        if (account is null || !NetworkService.IsCloudAvailable)
            return;

        var contact = await Repository.SaveContactInfoAsync(account.ContactInfo);

        if (contact != null)
        {
            // The contact returned by the server replaces the one on the in-memory cached account;
            // this assignment by itself does not rewrite the storage file.
            var cached = Get();
            if (cached != null)
                cached.ContactInfo = contact;
        }
    }

    private void HandleCachedItemUpdated(object? sender, CacheUpdateEventArgs<Account> args)
    {
        // Only the updated item is passed on, with the CacheRefreshItem as the sender.
        OnItemUpdated?.Invoke(sender, args.UpdatedItem);
    }
}
