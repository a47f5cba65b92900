/*
 * Keeps the app's list of known DLNA servers in step with a persisted server cache, builds one
 * cached content list per server, and tracks pinned folders from a second cache. Cache update
 * events, the constructor subscriptions and the public add, remove and load calls all lead to
 * MergeKnownAndCachedServers and a parallel reload of every server's content. The finished lists
 * are stored in a dictionary keyed by UDN, which DlnaServerMediaLists reads. _lockList guards the
 * known list, that dictionary and the active model lists, and _lockPinnedFoldersList guards the
 * pin list. Listeners learn of changes through DlnaServersUpdated and DlnaServerPinsUpdated.
 */
using OneApp.Application.Interfaces.Caches;
using OneApp.Application.Interfaces.Caches.Updater;
using OneApp.Core.Data.Radio;
using OneApp.Core.Events;
using OneApp.Core.Exceptions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Common;
using OneApp.Core.Services.Interfaces;
using OneApp.Events.Events.Manager;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Dlna;
using OneApp.Sources.Dlna.Managers.Interfaces;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Models.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models.Media;
using OneApp.Sources.Shared.Utilities;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Utilities.Timers;
using OneApp.ViewModels.Media.HomeMedia;
using System.Collections.Concurrent;
using System.Collections.Immutable;

namespace OneApp.Managers;

public class DlnaServerManager : IDlnaServerManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("DlnaServerManager");

    private readonly ICollectionCache<DlnaServer> _serverCache;
    private readonly ICollectionCache<DlnaServerPin> _pinnedFoldersCache;

    /// <summary>
    /// These services are wrapped in Lazy, so each is resolved only when the private accessor
    /// properties below first read it.
    /// </summary>
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<ITimerFactory> _timerFactory;
    private readonly Lazy<IDlnaServerFactory> _dlnaServerFactory;
    private readonly Lazy<IAuthenticationManager> _authenticationManager;
    private readonly INewMusicManager _newMusicManager;

    /// <summary>
    /// Guards _knownDlnaServers, _dlnaServerMediaListDictionary and _activeModelLists. Nested
    /// entries on the same thread occur, for example MergeKnownAndCachedServers reading
    /// KnownDlnaServers while holding it.
    /// </summary>
    private readonly Lock _lockList = new();
    private readonly Lock _lockPinnedFoldersList = new();
    /// <summary>
    /// Stays null until the first read of KnownDlnaServers.
    /// </summary>
    private List<IDlnaServer> _knownDlnaServers;
    /// <summary>
    /// Replaced as a whole on each full reload and on ClearCaches. Its keys are UDNs, compared
    /// case-insensitively.
    /// </summary>
    private ConcurrentDictionary<string, MediaListData<DlnaViewModel>> _dlnaServerMediaListDictionary = new(StringComparer.OrdinalIgnoreCase);
    private List<DlnaServerPin> _pinnedFolders = [];
    /// <summary>
    /// Holds the newest ModelList per UDN, so an older list for the same server can unsubscribe
    /// from reachability events when it is replaced.
    /// </summary>
    private readonly Dictionary<string, ModelList> _activeModelLists = new(StringComparer.OrdinalIgnoreCase);

    public DlnaServerManager(
        Lazy<IStorageService> storageService,
        Lazy<ITimerFactory> timerFactory,
        Lazy<IDlnaServerFactory> dlnaServerFactory,
        Lazy<ITinyMessengerHub> messenger,
        Lazy<IAuthenticationManager> authenticationManager,
        INewMusicManager newMusicManager,
        ICollectionCache<DlnaServer> dlnaServerCache,
        ICollectionCache<DlnaServerPin> pinnedFoldersCache
    )
    {
        _storageService = storageService;
        _timerFactory = timerFactory;
        _dlnaServerFactory = dlnaServerFactory;
        _authenticationManager = authenticationManager;
        _newMusicManager = newMusicManager;

        _serverCache = dlnaServerCache;
        // From here on, every change to either cache runs a handler on this instance.
        _serverCache.OnCollectionUpdated += OnServerCacheUpdated;

        _pinnedFoldersCache = pinnedFoldersCache;
        _pinnedFoldersCache.OnCollectionUpdated += OnPinnedFoldersCacheUpdated;
    }

    public event EventHandler DlnaServersUpdated;

    public event EventHandler DlnaServerPinsUpdated;

    public List<IDlnaServer> KnownDlnaServers
    {
        get
        {
            using (_lockList.EnterScope())
            {
                // InitializeDlnaServersList sets the field to an empty list before reloading. That
                // way the recursive read made during the merge finds a non-null list and does not
                // start initialization again.
                if (_knownDlnaServers == null)
                {
                    InitializeDlnaServersList();
                }
            }

            return _knownDlnaServers;
        }
    }

    public IList<MediaListData<DlnaViewModel>> DlnaServerMediaLists
    {
        get
        {
            using (_lockList.EnterScope())
            {
                if (_dlnaServerMediaListDictionary == null)
                {
                    InitializeDlnaServersList();
                }

                foreach (var dlnaServerPair in _dlnaServerMediaListDictionary)
                {
                    // The match uses a substring test, so a key such as "uuid:1" also matches a
                    // server whose UDN is "uuid:12". Servers with no match get the generic
                    // unknown-server name.
                    var knownServer = _knownDlnaServers.FirstOrDefault(x => x.Udn.Contains(dlnaServerPair.Key));
                    dlnaServerPair.Value.DisplayName = knownServer?.FriendlyName ?? FeatureResources.GeneralUnknownDLNAServer;
                }
                // Returns a snapshot, so callers do not see entries added or removed later.
                return _dlnaServerMediaListDictionary.Values.ToImmutableList();
            }
        }
    }

    private IStorageService StorageService => _storageService.Value;

    private ITimerFactory TimerFactory => _timerFactory.Value;

    private IDlnaServerFactory DlnaServerFactory => _dlnaServerFactory.Value;

    public void LoadServers(bool skipCache)
    {
        ReloadDlnaServersAndLoadContent(skipCache);
    }

    /// <inheritdoc/>
    public Task<IEnumerable<IDlnaServer>> GetAllServersAsync()
    {
        // Reading KnownDlnaServers may start the first load as a side effect.
        return Task.FromResult(KnownDlnaServers.AsEnumerable());
    }

    /// <summary>
    /// Add a new DLNA server to the list of known DLNA servers
    /// </summary>
    /// <param name="server">Server to add without unique device name</param>
    public async Task<bool> AddDlnaServerAsync(DlnaServer server)
    {
        try
        {
            // An entry already in the cache with the same UDN counts as a success, and the server
            // is not validated or added again.
            var cachedServer = _serverCache.Get()?.FirstOrDefault(d => d.Udn == server.Udn);
            if (cachedServer != null)
            {
                _logger.Warn($"Tried to add DLNA server {server.FriendlyName} which was already in the cache");
                return true;
            }

            server.ThrowIfInvalid();

            var addedServer = await _serverCache.AddAsync(server);
            if (addedServer == null)
            {
                _logger.Warn($"The DLNA server cache returned a null response when trying to add DLNA server: {server.FriendlyName}");
                return false;
            }

            // This step creates the IDlnaServer for the new cache entry inside the known list
            // before the content list is built.
            MergeKnownAndCachedServers();

            var model = CreateModelList(DlnaServerFactory.Create(server));

            // Loading runs in the background. The dictionary entry is written under the lock only
            // once the load finishes and was not cancelled, so DlnaServersUpdated below fires
            // before the content is there.
            model.LoadListIfEnabledAsync(skipCache: true).ContinueWith(t =>
            {
                using (_lockList.EnterScope())
                {
                    _dlnaServerMediaListDictionary[server.Udn] = model.List;
                }
            }, TaskContinuationOptions.NotOnCanceled).RunNonBlocking();

            DlnaServersUpdated?.Invoke(this, EventArgs.Empty);

            return true;
        }
        catch (DlnaServerAlreadyExistsOnAccountException)
        {
            // A server the remote account already holds counts as a success, and the refresh pulls
            // the remote state into the local cache.
            _logger.Info($"Dlna server already exists on the account, try to refresh from remote to sync and return success");
            // If fails to create it already exists. Add it locally. Try to refresh from the remote to sync/correct.
            await Safe.CallAsync(() => _serverCache.RefreshFromSourceAsync());
            return true;
        }
        catch (Exception e)
        {
            _logger.Error(e, $"Failed to create new DLNA server: {server.FriendlyName}");
            return false;
        }
    }

    public async Task<bool> RemoveDlnaServerAsync(IDlnaServer server)
    {
        try
        {
            // A server missing from the cache counts as already removed and returns true without
            // touching the known list.
            var cachedServer = _serverCache.Get()?.FirstOrDefault(d => d.Udn == server.Udn);
            if (cachedServer == null)
            {
                _logger.Warn($"Tried to remove DLNA server {server.FriendlyName} which was not in the cache as expected");
                return true;
            }

            // The local cleanup below runs whatever RemoveAsync returns. That result is what the
            // method returns, unless an exception makes it false.
            var success = await _serverCache.RemoveAsync(cachedServer);

            using (_lockList.EnterScope())
            {
                KnownDlnaServers.Remove(server);
            }
            DlnaServerFactory.RemoveAndDispose(server);

            // Merging again after the manual removal keeps the known list matched to whatever the
            // cache now holds.
            MergeKnownAndCachedServers();

            using (_lockList.EnterScope())
            {
                _dlnaServerMediaListDictionary.TryRemove(server.Udn, out var existingList);
            }

            DlnaServersUpdated?.Invoke(this, EventArgs.Empty);

            return success;
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Failed to remove server {server.FriendlyName}");
            return false;
        }
    }

    public Task InitializeCachesAsync()
    {
        // Both caches start together, and the returned task completes when both have finished.
        var initTasks = new Task[]
        {
            _serverCache.InitializeAsync(),
            _pinnedFoldersCache.InitializeAsync()
        };
        return Task.WhenAll(initTasks);
    }

    public void ClearCaches()
    {
        using (_lockList.EnterScope())
        {
            // Swapping in a new dictionary drops every server's content at once. Readers that
            // already hold an immutable snapshot keep it.
            _dlnaServerMediaListDictionary = new ConcurrentDictionary<string, MediaListData<DlnaViewModel>>(StringComparer.OrdinalIgnoreCase);
        }

        // Resetting the update time to zero is done for both caches, each right after its local
        // state is emptied.
        _serverCache.SetUpdateTime(0);
        DlnaServersUpdated?.Invoke(this, new ReadOnlyCollectionChangedEventArgs<IDlnaServer>([]));

        using (_lockPinnedFoldersList.EnterScope())
        {
            _pinnedFolders = [];
        }

        _pinnedFoldersCache.SetUpdateTime(0);
        DlnaServerPinsUpdated?.Invoke(this, EventArgs.Empty);
    }

    private void InitializeDlnaServersList()
    {
        _knownDlnaServers = [];

        // With skipCache false, lists may use their stored content.
        ReloadDlnaServersAndLoadContent(skipCache: false);
    }

    /// <summary>
    /// Re read the stored servers and reload their content.
    /// </summary>
    /// <param name="skipCache"></param>
    private void ReloadDlnaServersAndLoadContent(bool skipCache)
    {
        MergeKnownAndCachedServers();

        // Content loads without blocking the caller. The event below fires at once with the merged
        // server list, and the media lists arrive later through the dictionary swap and each
        // list's OnUpdated.
        LoadDlnaMediaContentFromDlnaServersAsync(_knownDlnaServers, skipCache).RunNonBlocking();

        DlnaServersUpdated?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Copies the known list under the lock, so other threads cannot change it while it is
    /// enumerated.
    /// </summary>
    private async Task LoadDlnaMediaContentFromDlnaServersAsync(List<IDlnaServer> dlnaServers, bool skipCache)
    {
        using (_lockList.EnterScope())
        {
            // Reassigning the parameter to a copy lets the unlocked steps below work on a fixed
            // snapshot while other threads change the known list.
            dlnaServers = dlnaServers.ToList();
        }

        // CreateModelList also registers each list as the active one for its UDN and detaches any
        // list it replaces.
        var modelLists = dlnaServers
            .Select(server => new { Udn = server.Udn, List = CreateModelList(server) })
            .ToList();

        // All servers load in parallel, and the method waits for every one of them before
        // publishing.
        await Task.WhenAll(
            modelLists.Select(modelList => modelList.List.LoadListIfEnabledAsync(skipCache))
        );

        using (_lockList.EnterScope())
        {
            // The dictionary is rebuilt from scratch, so a server that is no longer known loses
            // its entry. For example, two servers A and B yield exactly two keys, A's UDN and B's
            // UDN.
            _dlnaServerMediaListDictionary = new ConcurrentDictionary<string, MediaListData<DlnaViewModel>>(StringComparer.OrdinalIgnoreCase);

            foreach (var modelList in modelLists)
            {
                _dlnaServerMediaListDictionary[modelList.Udn] = modelList.List.List;
            }
        }
    }

    private DlnaViewModel ConvertToViewModel(MediaObject mediaObject, Uri contentUri)
    {
        HomeContentCategory contentType;
        // Containers become browsable folders and items become tracks. Any other MediaObject
        // subtype is logged and given the Unknown category.
        if (mediaObject is MediaContainer)
        {
            contentType = HomeContentCategory.DlnaFolder;
        }
        else if (mediaObject is MediaItem)
        {
            contentType = HomeContentCategory.DlnaTrack;
        }
        else
        {
            _logger.Warn($"Could not determine {nameof(HomeContentCategory)} for {nameof(MediaObject.ContentId)}={mediaObject.ContentId} of type {mediaObject.GetType()}");
            contentType = HomeContentCategory.Unknown;
        }

        return new DlnaViewModel(mediaObject, contentType, _newMusicManager, contentUri);
    }

    private void MergePinsIntoList()
    {
        try
        {
            // A null result from the cache makes the List constructor below throw, and the catch
            // then logs it.
            var pinsFromCache = _pinnedFoldersCache.Get();

            List<DlnaServerPin> oldList;

            using (_lockPinnedFoldersList.EnterScope())
            {
                oldList = _pinnedFolders;
                // The swap happens under the lock. The comparison after it runs on local
                // references, outside the lock.
                _pinnedFolders = new List<DlnaServerPin>(pinsFromCache);
            }

            // Compare the lists, to avoid an infinite loop created by the collection change of servers in the cache
            // timing on the UDN of the device. when the list change triggers, we sort the list of servers. When that sorting event
            // triggers a save, it seems to change the UDN, causing the collection to get updated and saved again.
            // this causes an infinite loop on iOS. Comparing the list items seems to break it.
            var listChanged = !(oldList.TrueForAll(p => pinsFromCache.Contains(p)) && pinsFromCache.TrueForAll(p => oldList.Contains(p)));

            // The comparison ignores order, so an old list [p1, p2] and a new list [p2, p1] count
            // as unchanged, and no event is raised.
            if (listChanged)
            {
                DlnaServerPinsUpdated?.Invoke(this, EventArgs.Empty);
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Failure while loading dlna servers pins from cache");
        }
    }

    private void OnPinnedFoldersCacheUpdated(object sender, EventArgs e)
    {
        try
        {
            MergePinsIntoList();
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Failed while merging updated pins into local list");
        }
    }

    private void OnServerCacheUpdated(object sender, EventArgs e)
    {
        // Every server cache change triggers a full merge and a reload of all servers' content.
        ReloadDlnaServersAndLoadContent(skipCache: false);
    }

    /// <summary>
    /// Agrees the cached servers to the known servers list.
    /// </summary>
    private void MergeKnownAndCachedServers()
    {
        // If the cache returns null, the known list is left as it is.
        var cachedServers = _serverCache?.Get();
        if (cachedServers != null)
        {
            using (_lockList.EnterScope())
            {
                // Weave gets three things: a match on UDN, a callback that disposes a known server
                // handed to it through the factory, and a callback that builds an IDlnaServer from
                // a cached entry through the factory and logs it.
                KnownDlnaServers.Weave(cachedServers,
                    (known, dlnaServer) =>
                            known?.Udn == dlnaServer?.Udn,
                    (knownServerToBeRemoved) =>
                    {
                        DlnaServerFactory.RemoveAndDispose(knownServerToBeRemoved);
                    },
                    (dlnaServer) =>
                    {
                        _logger.Info($"Adding known dlna server {dlnaServer.FriendlyName}");
                        return DlnaServerFactory.Create(dlnaServer);
                    });
            }
        }
    }

    private ModelList CreateModelList(IDlnaServer server)
    {
        // The friendly name serves as both the list key and its display name. Each converted item
        // carries the server's ContentUri.
        var modelList = new ModelList(
                server.FriendlyName,
                this,
                server,
                HomeContentCategory.DlnaFolder,
                (mediaObject) => ConvertToViewModel(mediaObject, server.ContentUri),
                server.FriendlyName);

        using (_lockList.EnterScope())
        {
            if (_activeModelLists.TryGetValue(server.Udn, out var previous))
            {
                // The replaced list stops following this server's reachability, so only the newest
                // list per UDN updates its IsReachable flag.
                previous.DetachFromServer();
            }
            _activeModelLists[server.Udn] = modelList;
        }

        return modelList;
    }

    /// <summary>
    /// Provides the remote fetch, conversion and update hooks that CachedContentList uses for a
    /// single DLNA server's content tree.
    /// </summary>
    private class ModelList : CachedContentList<DlnaViewModel, MediaObject>
    {
        private readonly IDlnaServer _dlnaServer;
        private readonly Func<MediaObject, DlnaViewModel> _itemToViewModelConverter;
        private readonly DlnaServerManager _parent;

        public ModelList(string key,
                         DlnaServerManager parent,
                         IDlnaServer dlnaServer,
                         HomeContentCategory contentType,
                         Func<MediaObject, DlnaViewModel> itemToViewModelConverter,
                         string displayName,
                         bool hasLookup = false,
                         bool requireAuthentication = false
            ) : base(key,
                     parent.StorageService,
                     parent.TimerFactory,
                     TimeSpan.FromMilliseconds(0),
                     displayName,
                     contentType,
                     hasLookup,
                     requireAuthentication)
        {
            _dlnaServer = dlnaServer;
            _parent = parent;
            _itemToViewModelConverter = itemToViewModelConverter;
            // Subscribed until a newer list for the same server replaces this one.
            _dlnaServer.ReachabilityChanged += OnReachabilityChanged;
        }

        public void DetachFromServer()
        {
            _dlnaServer.ReachabilityChanged -= OnReachabilityChanged;
        }

        protected override string GetId(DlnaViewModel model)
        {
            return model?.Id;
        }

        /// <summary>
        /// Returns null both when the server is unreachable and when the browse throws, so the base
        /// class gets the same result in either case.
        /// </summary>
        protected override async Task<ICollection<MediaObject>> CallRemoteAsync()
        {
            try
            {
                // Checking reachability first avoids a browse request to a server that cannot be
                // reached.
                if (!await _dlnaServer.IsReachableAsync())
                {
                    return null;
                }
                return await _dlnaServer.ContentBrowser.GetTreeAsync(_dlnaServer.ContentUri);
            }
            catch (Exception) { }

            return null;
        }

        protected override DlnaViewModel Convert(MediaObject item)
        {
            return _itemToViewModelConverter(item);
        }

        protected override void OnUpdated()
        {
            // The event is raised with this list as the sender rather than the manager, so a
            // handler can tell which server's content changed.
            _parent.DlnaServersUpdated?.Invoke(this, EventArgs.Empty);
        }

        protected override Task<bool> IsAuthenticatedAsync()
        {
            // DLNA servers are treated as always authenticated, so the base class never holds back
            // a load waiting for sign-in.
            return Task.FromResult(true);
        }

        private void OnReachabilityChanged(object sender, EventArgs e)
        {
            // This copies the server's current flag onto the published list data that UI consumers
            // read.
            List.IsReachable = _dlnaServer.IsReachable;
        }
    }
}
