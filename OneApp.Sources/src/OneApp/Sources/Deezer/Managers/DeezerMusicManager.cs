/*
 * Keeps nine Deezer content lists (track and playlist charts, editorial picks, the user's
 * favourite tracks, albums, artists and playlists, and recommended artists and playlists) and
 * handles adding and removing favourites. Each list is a nested ModelList built by Create from a
 * key, a home category, an API call and a converter that turns raw Deezer entities into
 * IContentItem models. ModelList hands these to CachedContentList and calls back into the manager
 * for the API, the sign-in check and the OnMusicUpdated event. Charts and editorials load without
 * a sign-in check here; favourites and recommendations load only after IsAuthenticatedAsync
 * succeeds. Favourite changes hit the remote API first and only then change the local list and
 * raise FavoriteChanged.
 */
using OneApp.Core.Data.Radio;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Tinymessanger;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Models.Media;
using OneApp.Sources.Shared.Utilities;
using OneApp.Utilities.Time;
using OneApp.Logging;
using OneApp.Utilities.Timers;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.Sources.Deezer.Managers
{
    public class DeezerMusicManager : IDeezerMusicManager
    {
        #region Private fields

        /// <summary>
        /// Given to every ModelList's base constructor as a 20-second TimeSpan together with the
        /// timer factory.
        /// </summary>
        private const int DeezerUpdateDelay = 20000;

        /// <summary>
        /// Public lists: the constructor builds them without requireAuthentication, and
        /// GetMusicWhenNotAuthenticatedAsync loads them.
        /// </summary>
        private readonly ModelList<DeezerTrack> _chartTracks;
        private readonly ModelList<DeezerPlaylist> _chartPlaylist;
        private readonly ModelList<DeezerEditorial> _editorials;

        /// <summary>
        /// User favourites, built with hasLookupManager and requireAuthentication set. The
        /// favourite methods below also add and remove items here directly.
        /// </summary>
        private readonly ModelList<DeezerTrack> _favoriteTracks;
        private readonly ModelList<DeezerAlbum> _favoriteAlbums;
        private readonly ModelList<DeezerArtist> _favoriteArtists;
        private readonly ModelList<DeezerPlaylist> _favoritePlaylists;

        /// <summary>
        /// Recommendation lists, loaded only after all four favourite lists have finished.
        /// </summary>
        private readonly ModelList<DeezerPlaylist> _recommendedPlaylists;
        private readonly ModelList<DeezerArtist> _recommendedArtists;

        /// <summary>
        /// Dependencies stay lazy until first use through the properties below. StorageService and
        /// TimerFactory are resolved inside this constructor, because each ModelList base call
        /// reads them.
        /// </summary>
        private readonly Lazy<IStorageService> _storageService;
        private readonly Lazy<ITimerFactory> _timerFactory;
        private readonly Lazy<IDeezerApi> _deezerApi;
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<IMediaNotificationManager> _mediaNotificationManager;

        /// <summary>
        /// One logger is shared by every instance of the manager.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DeezerMusicManager");

        #endregion

        #region Constructors

        /// <summary>
        /// The lazy fields must be assigned before the Create calls, since each ModelList
        /// constructor reads parent.StorageService and parent.TimerFactory.
        /// </summary>
        public DeezerMusicManager(
            Lazy<IStorageService> storageService,
            Lazy<ITimerFactory> timerFactory,
            Lazy<IDeezerApi> deezerApi,
            Lazy<ITinyMessengerHub> messengerHub,
            Lazy<IMediaNotificationManager> mediaNotificationManager)
        {
            _storageService = storageService;
            _timerFactory = timerFactory;
            _deezerApi = deezerApi;
            _messengerHub = messengerHub;
            _mediaNotificationManager = mediaNotificationManager;

            // The first argument is the key handed to CachedContentList; the lambdas are stored
            // and only run when the list loads or converts items.
            this._chartTracks = this.Create(
                "ChartTracksv2",
                HomeContentCategory.MusicChartTracks,
                (api) => api.Chart.GetTracksChartAsync(),
                (t) => new AppDeezerTrack(t),
                FeatureResources.MusicHeaderChartTracks);

            // The converter reads AccessToken.UserId each time an item is converted, not once
            // here, so an access token must exist whenever chart playlists are converted.
            this._chartPlaylist = this.Create(
                "ChartPlaylistsv2",
                HomeContentCategory.MusicChartPlaylists,
                (api) => api.Chart.GetPlaylistsChartAsync(),
                (t) => new AppDeezerPlaylist(t, this._deezerApi.Value.AccessToken.UserId),
                FeatureResources.MusicHeaderChartPlaylists);

            // An editorial whose Id renders as "0" converts to null instead of a model. The cast
            // to IContentItem gives both branches of the conditional the same type.
            this._editorials = this.Create(
                "Editorialv2",
                HomeContentCategory.MusicEditorialPicks,
                (api) => api.Editorial.GetEditorialsAsync(),
                item =>
                item.Id.ToString() == "0" ? (IContentItem)null : new AppDeezerEditorial(item),
                FeatureResources.MusicHeaderEditorialPicks);

            // Favourite tracks fill the HomeContentCategory.Music slot, which is also the category
            // RefreshAsync maps to this list.
            this._favoriteTracks = this.Create(
                "UserTracksv2",
                HomeContentCategory.Music,
                (api) => api.User.GetTracksAsync(),
                (t) => new AppDeezerTrack(t),
                FeatureResources.MusicHeaderFavoriteTracks,
                hasLookupManager: true,
                requireAuthentication: true);

            this._favoriteAlbums = this.Create(
                "UserAlbumsv2",
                HomeContentCategory.Albums,
                (api) => api.User.GetAlbumsAsync(),
                (t) => new AppDeezerAlbum(t),
                FeatureResources.MusicHeaderFavoriteAlbums,
                hasLookupManager: true,
                requireAuthentication: true);

            this._favoriteArtists = this.Create(
                "UserArtistsv2",
                HomeContentCategory.MusicArtists,
                (api) => api.User.GetArtistsAsync(),
                (t) => new AppDeezerArtist(t),
                FeatureResources.MusicHeaderFavoriteArtists,
                hasLookupManager: true,
                requireAuthentication: true);

            // A playlist flagged IsLovedTrack converts to null, so it never becomes an
            // AppDeezerPlaylist in this list.
            this._favoritePlaylists = this.Create(
                "UserPlaylistsv2",
                HomeContentCategory.MusicPlaylists,
                (api) => api.User.GetPlaylistsAsync(),
                (t) => t.IsLovedTrack ? null : new AppDeezerPlaylist(t, this._deezerApi.Value.AccessToken.UserId),
                FeatureResources.MusicHeaderFavoritePlaylists,
                hasLookupManager: true,
                requireAuthentication: true);

            this._recommendedPlaylists = this.Create(
                "UserRecommendedPlaylistsv2",
                HomeContentCategory.MusicRecommendedPlaylists,
                (api) => api.User.GetPlaylistRecommendationsAsync(),
                (t) => new AppDeezerPlaylist(t, this._deezerApi.Value.AccessToken.UserId),
                FeatureResources.MusicHeaderRecommendedPlaylists,
                hasLookupManager: true,
                requireAuthentication: true);

            this._recommendedArtists = this.Create(
                "UserRecommendedArtistsv2",
                HomeContentCategory.MusicRecommendedArtists,
                (api) => api.User.GetArtistRecommendationsAsync(),
                (t) => new AppDeezerArtist(t),
                FeatureResources.MusicHeaderRecommendedArtists,
                hasLookupManager: true,
                requireAuthentication: true);

            // Starts every list empty and sets HasBeenLoaded to false, the same state
            // ClearMusicLists leaves behind later.
            this.ClearMusicLists();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by ModelList.OnUpdated with the category of the list that changed; the sender is
        /// the manager.
        /// </summary>
        public event EventHandler<EventArg<HomeContentCategory>> OnMusicUpdated;
        /// <summary>
        /// Raised only by the IContentItem overload of RemoveMediaFromFavoriteAsync. It fires even
        /// when the item matched none of the four Deezer types.
        /// </summary>
        public event EventHandler<EventArg<IContentItem>> OnItemRemoved;
        /// <summary>
        /// Carries the item and true on add or false on removal, and fires only after the remote
        /// call succeeded.
        /// </summary>
        public event EventHandler<AppMediaFavouriteChangeEventArgs> FavoriteChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Set at the start of GetMusicWhenAuthenticatedAsync and cleared by ClearMusicLists and
        /// Clear.
        /// </summary>
        public bool HasBeenLoaded { get; private set; }

        public IDeezerApi DeezerApi => this._deezerApi.Value;

        public IMediaNotificationManager MediaNotificationManager => this._mediaNotificationManager.Value;

        /// <summary>
        /// Each property exposes the list data held by the matching ModelList.
        /// </summary>
        public MediaListData<IContentItem> FavoriteTracks => this._favoriteTracks?.List;

        public MediaListData<IContentItem> FavoriteArtists => this._favoriteArtists?.List;

        public MediaListData<IContentItem> FavoritePlaylists => this._favoritePlaylists?.List;

        public MediaListData<IContentItem> FavoriteAlbums => this._favoriteAlbums?.List;

        public MediaListData<IContentItem> TrackChart => this._chartTracks?.List;

        public MediaListData<IContentItem> PlaylistChart => this._chartPlaylist?.List;

        public MediaListData<IContentItem> Editorials => this._editorials?.List;

        public MediaListData<IContentItem> RecommendedPlaylists => this._recommendedPlaylists?.List;

        public MediaListData<IContentItem> RecommendedArtists => this._recommendedArtists?.List;

        /// <summary>
        /// These private accessors force the Lazy values on first use.
        /// </summary>
        private ITinyMessengerHub MessengerHub => this._messengerHub.Value;

        private IStorageService StorageService => this._storageService.Value;

        private ITimerFactory TimerFactory => this._timerFactory.Value;

        #endregion

        #region Refresh

        /// <summary>
        /// Each supported category reloads its list with skipCache: true. For example, MusicArtists
        /// reloads _favoriteArtists. Any other category is only logged as a warning, and no
        /// exception is thrown.
        /// </summary>
        public async Task RefreshAsync(HomeContentCategory homeContentCategory)
        {
            switch (homeContentCategory)
            {
                case HomeContentCategory.Albums:
                    await this._favoriteAlbums.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.Music:
                    await this._favoriteTracks.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.MusicArtists:
                    await this._favoriteArtists.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.MusicPlaylists:
                    await this._favoritePlaylists.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.MusicChartTracks:
                    await this._chartTracks.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.MusicChartPlaylists:
                    await this._chartPlaylist.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.MusicEditorialPicks:
                    await this._editorials.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.MusicRecommendedArtists:
                    await this._recommendedArtists.LoadListIfEnabledAsync(skipCache: true);
                    break;
                case HomeContentCategory.MusicRecommendedPlaylists:
                    await this._recommendedPlaylists.LoadListIfEnabledAsync(skipCache: true);
                    break;
                default:
                    _logger.Warn($"{nameof(DeezerMusicManager)} does not support media type {homeContentCategory}.");
                    break;
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Delegates straight to the API; ModelList uses the same check for its own lists.
        /// </summary>
        public Task<bool> IsAuthenticatedAsync()
        {
            return this.DeezerApi.IsAuthenticatedAsync();
        }

        public Task<DeezerUser> GetUserAsync()
        {
            return this.DeezerApi.User.GetInfoAsync();
        }

        /// <summary>
        /// With skipCache false, a second call after a load returns at once; with skipCache true it
        /// always reloads.
        /// </summary>
        public async Task GetMusicWhenAuthenticatedAsync(bool skipCache = false)
        {
            if (!skipCache && this.HasBeenLoaded)
            {
                return;
            }
            // The flag is set before the auth check and before awaiting, so a second call made
            // while the first is still running also returns early. It stays true even when the
            // user is not signed in and nothing loads. Until ClearMusicLists or Clear runs, only
            // skipCache true loads again.
            this.HasBeenLoaded = true;
            // The measurement scope covers the auth check and both batches and ends when the using
            // block disposes.
            using (new MeasureWhatsInScope(_logger, "Get music when deezer authenticated"))
            {
                if (await this.DeezerApi.IsAuthenticatedAsync())
                {
                    // The four favourite lists load at once. The recommendation batch starts only
                    // after all four finish, and a fault in this batch stops the second one from
                    // starting.
                    await Task.WhenAll(new List<Task>
                    {
                        this._favoriteTracks.LoadListIfEnabledAsync(skipCache),
                        this._favoriteAlbums.LoadListIfEnabledAsync(skipCache),
                        this._favoriteArtists.LoadListIfEnabledAsync(skipCache),
                        this._favoritePlaylists.LoadListIfEnabledAsync(skipCache)
                    });
                    await Task.WhenAll(new List<Task>
                    {
                        this._recommendedArtists.LoadListIfEnabledAsync(skipCache),
                        this._recommendedPlaylists.LoadListIfEnabledAsync(skipCache)
                    });
                }
            }
        }

        /// <summary>
        /// No auth check and no HasBeenLoaded guard: every call loads the three public lists with
        /// the default skipCache.
        /// </summary>
        public async Task GetMusicWhenNotAuthenticatedAsync()
        {
            using (new MeasureWhatsInScope(_logger, "Get music when not deezer authenticated"))
            {
                await Task.WhenAll(new List<Task>
                {
                    this._chartTracks.LoadListIfEnabledAsync(),
                    this._chartPlaylist.LoadListIfEnabledAsync(),
                    this._editorials.LoadListIfEnabledAsync()
                });
            }
        }

        #endregion

        #region Favorites

        /// <summary>
        /// The sign-in check comes before the null check, so a signed-out caller gets the
        /// no-subscription notice even for null media.
        /// </summary>
        public async Task<bool> AddMediaToFavoritesAsync(IContentItem media)
        {
            if (!await this.DeezerApi.IsAuthenticatedAsync())
            {
                MediaNotificationManager.ShowDeezerNoSubscriptionNotification();
                return false;
            }

            if (media == null)
            {
                return false;
            }
            // Within each branch the remote add runs first. If it throws, the local list and
            // timestamps stay unchanged and false is returned.
            try
            {
                // The track is added to the list before TimeAdded is set, so the stored object
                // gets the timestamp afterwards.
                if (media is AppDeezerTrack appDeezerTrack)
                {
                    await this.DeezerApi.User.AddTrackAsync(media.Id);
                    _favoriteTracks.AddItem(appDeezerTrack);
                    appDeezerTrack.TimeAdded = DateTimeConverter.ConvertDateTimeToUtcTimestamp();
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(appDeezerTrack, true));
                }
                else if (media is AppDeezerAlbum album)
                {
                    await this.DeezerApi.User.AddAlbumAsync(media.Id);
                    _favoriteAlbums.AddItem(media);
                    album.DeezerOnly_TimeAdded = DateTimeConverter.ConvertDateTimeToUtcTimestamp();
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(album, true));
                }
                else if (media is AppDeezerPlaylist playlist)
                {
                    await this.DeezerApi.User.AddPlaylistAsync(media.Id);
                    _favoritePlaylists.AddItem(media);
                    // The playlist's creation field is overwritten with the add time, cast to int.
                    playlist.CreatedTimestampInTicks = (int)DateTimeConverter.ConvertDateTimeToUtcTimestamp();
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(playlist, true));
                }
                else if (media is AppDeezerArtist appDeezerArtist && !_favoriteArtists.ContainsItem(media.Id))
                {
                    await this.DeezerApi.User.AddArtistAsync(media.Id);
                    _favoriteArtists.AddItem(media);
                    appDeezerArtist.DeezerOnly_TimeAdded = DateTimeConverter.ConvertDateTimeToUtcTimestamp();
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(appDeezerArtist, true));
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Something went wrong adding media to favorites: " + ex.Message);
                return false;
            }

            // Published whenever no exception occurred, including when no branch above matched.
            this.MessengerHub.Publish(new Core.Models.Messaging.NotificationMessage(FeatureResources.NotificationFavoriteAdded));
            return true;
        }

        /// <summary>
        /// The id is always treated as a track: it is added remotely, then fetched to build the
        /// local model.
        /// </summary>
        public async Task<bool> AddMediaToFavoritesAsync(string id)
        {
            if (!await this.DeezerApi.IsAuthenticatedAsync())
            {
                MediaNotificationManager.ShowDeezerNoSubscriptionNotification();
                return false;
            }

            if (string.IsNullOrEmpty(id))
            {
                return false;
            }
            try
            {
                await this.DeezerApi.User.AddTrackAsync(id);
                var tempTrack = await this.DeezerApi.Media.GetTrackAsync(id);
                var trackId = tempTrack?.Id;
                // If the fetch returns null or a track with no Id, the remote add has still
                // happened, but the local list is left unchanged and the method still returns
                // true.
                if (trackId.HasValue)
                {
                    var track = new AppDeezerTrack(tempTrack) { TimeAdded = DateTimeConverter.ConvertDateTimeToUtcTimestamp() };
                    _favoriteTracks.AddItem(track);
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(track, true));
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Something went wrong adding media to favorites: " + ex.Message);
                return false;
            }

            this.MessengerHub.Publish(new Core.Models.Messaging.NotificationMessage(FeatureResources.NotificationFavoriteAdded));
            return true;
        }

        /// <summary>
        /// Same order as adding: sign-in check, null check, then a remote removal per type before
        /// the local removal.
        /// </summary>
        public async Task<bool> RemoveMediaFromFavoriteAsync(IContentItem media)
        {
            if (!await this.DeezerApi.IsAuthenticatedAsync())
            {
                MediaNotificationManager.ShowDeezerNoSubscriptionNotification();
                return false;
            }

            if (media == null)
            {
                return false;
            }
            try
            {
                if (media is AppDeezerTrack track)
                {
                    await this.DeezerApi.User.RemoveTrackAsync(track?.Id ?? media.Id);
                    _favoriteTracks.RemoveItem(media);
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(track, false));
                }
                else if (media is AppDeezerAlbum album)
                {
                    await this.DeezerApi.User.RemoveAlbumAsync(media.Id);
                    _favoriteAlbums.RemoveItem(media);
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(album, false));
                }
                else if (media is AppDeezerPlaylist playlist)
                {
                    await this.DeezerApi.User.RemovePlaylistAsync(media.Id);
                    _favoritePlaylists.RemoveItem(media);
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(playlist, false));
                }
                else if (media is AppDeezerArtist artist)
                {
                    await this.DeezerApi.User.RemoveArtistAsync(media.Id);
                    _favoriteArtists.RemoveItem(artist);
                    this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(artist, false));
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Something went wrong removing media from favorites: " + ex.Message);
                return false;
            }
            // Raised after the type branches for any non-null media that got past the try block.
            OnItemRemoved?.Invoke(this, new EventArg<IContentItem>(media));

            this.MessengerHub.Publish(new Core.Models.Messaging.NotificationMessage(FeatureResources.NotificationFavoriteRemoved));
            return true;
        }

        /// <summary>
        /// Only null is rejected here; an empty id is still sent to RemoveTrackAsync.
        /// </summary>
        public async Task<bool> RemoveMediaFromFavoriteAsync(string id)
        {
            if (!await this.DeezerApi.IsAuthenticatedAsync())
            {
                MediaNotificationManager.ShowDeezerNoSubscriptionNotification();
                return false;
            }

            if (id == null)
            {
                return false;
            }
            try
            {
                // The track is looked up before removal so the event can carry it. If the id is
                // not in the list, the event carries null, but the remote and local removals still
                // run.
                var track = this._favoriteTracks.List.Items.FirstOrDefault(x => x.Id == id);
                await this.DeezerApi.User.RemoveTrackAsync(id);
                _favoriteTracks.RemoveItemById(id);
                this.FavoriteChanged?.Invoke(this, new AppMediaFavouriteChangeEventArgs(track, false));
            }
            catch (Exception ex)
            {
                _logger.Error("Something went wrong removing media from favorites: " + ex.Message);
                return false;
            }

            this.MessengerHub.Publish(new Core.Models.Messaging.NotificationMessage(FeatureResources.NotificationFavoriteRemoved));
            return true;
        }

        /// <summary>
        /// Each Deezer type is checked against its own list by Id; null or any other type gives
        /// false.
        /// </summary>
        public bool IsMediaFavorite(IContentItem media)
        {
            var isFavorite = false;
            if (media is AppDeezerTrack)
            {
                isFavorite = _favoriteTracks.ContainsItem(media.Id);
            }
            else if (media is AppDeezerAlbum)
            {
                isFavorite = _favoriteAlbums.ContainsItem(media.Id);
            }
            else if (media is AppDeezerPlaylist)
            {
                isFavorite = _favoritePlaylists.ContainsItem(media.Id);
            }
            else if (media is AppDeezerArtist)
            {
                isFavorite = _favoriteArtists.ContainsItem(media.Id);
            }
            return isFavorite;
        }

        /// <summary>
        /// Only the favourite tracks list is checked, so an album, artist or playlist id returns
        /// false here.
        /// </summary>
        public bool IsMediaFavorite(String id)
        {
            return _favoriteTracks.ContainsItem(id);
        }
        #endregion

        /// <summary>
        /// Empties every list through ClearList and resets HasBeenLoaded, so the next
        /// GetMusicWhenAuthenticatedAsync call loads again.
        /// </summary>
        public void ClearMusicLists()
        {
            this._chartPlaylist.ClearList();
            this._chartTracks.ClearList();
            this._editorials.ClearList();
            this._favoriteArtists.ClearList();
            this._favoriteAlbums.ClearList();
            this._favoritePlaylists.ClearList();
            this._favoriteTracks.ClearList();
            this._recommendedArtists.ClearList();
            this._recommendedPlaylists.ClearList();
            this.HasBeenLoaded = false;
        }

        /// <summary>
        /// Same as ClearMusicLists, but calls Reset on each list instead of ClearList.
        /// </summary>
        public void Clear()
        {
            this._chartPlaylist.Reset();
            this._chartTracks.Reset();
            this._editorials.Reset();
            this._favoriteArtists.Reset();
            this._favoriteAlbums.Reset();
            this._favoritePlaylists.Reset();
            this._favoriteTracks.Reset();
            this._recommendedArtists.Reset();
            this._recommendedPlaylists.Reset();
            this.HasBeenLoaded = false;
        }

        /// <summary>
        /// Passes this manager as the parent, which each list uses for storage, timers, the API,
        /// the sign-in check and update events.
        /// </summary>
        private ModelList<TItem> Create<TItem>(
            string key,
            HomeContentCategory contentType,
            Func<IDeezerApi, Task<ICollection<TItem>>> apiCall,
            Func<TItem, IContentItem> itemToViewModelConverter,
            string displayName,
            bool hasLookupManager = false,
            bool requireAuthentication = false)
        {
            return new ModelList<TItem>(
                key,
                this,
                contentType,
                apiCall,
                itemToViewModelConverter,
                displayName,
                hasLookupManager,
                requireAuthentication);
        }

        #region Model list

        /// <summary>
        /// TItem is the raw Deezer entity returned by the API call. IContentItem is the model the
        /// list stores and exposes. The overrides below supply the cached list's id lookup, remote
        /// fetch, conversion, sign-in check and update hook.
        /// </summary>
        private class ModelList<TItem> : CachedContentList<IContentItem, TItem>
        {
            private readonly DeezerMusicManager _parent;
            private readonly HomeContentCategory _contentType;
            private readonly Func<IDeezerApi, Task<ICollection<TItem>>> _apiCall;
            private readonly Func<TItem, IContentItem> _itemToViewModelConverter;

            public ModelList(
                string key,
                DeezerMusicManager parent,
                HomeContentCategory contentType,
                Func<IDeezerApi, Task<ICollection<TItem>>> apiCall,
                Func<TItem, IContentItem> itemToViewModelConverter,
                string displayName,
                bool hasLookup = false,
                bool requireAuthentication = false
                )
                : base(
                    key,
                    parent.StorageService,
                    parent.TimerFactory,
                    TimeSpan.FromMilliseconds(DeezerUpdateDelay),
                    displayName,
                    contentType,
                    hasLookup,
                    requireAuthentication)
            {
                this._parent = parent;
                this._contentType = contentType;
                this._apiCall = apiCall;
                this._itemToViewModelConverter = itemToViewModelConverter;
            }

            /// <summary>
            /// A null model gives a null id.
            /// </summary>
            protected override string GetId(IContentItem model)
            {
                return model?.Id;
            }

            /// <summary>
            /// The parent's API is read on every call, so the Lazy API is only resolved when a list
            /// first fetches.
            /// </summary>
            protected override Task<ICollection<TItem>> CallRemoteAsync()
            {
                return this._apiCall(this._parent.DeezerApi);
            }

            /// <summary>
            /// May return null where the converter chooses to, as for the "0" editorial or the
            /// loved-tracks playlist.
            /// </summary>
            protected override IContentItem Convert(TItem item)
            {
                return this._itemToViewModelConverter(item);
            }

            protected override Task<bool> IsAuthenticatedAsync()
            {
                return this._parent.DeezerApi.IsAuthenticatedAsync();
            }

            /// <summary>
            /// Passes the parent as sender and this list's category, so subscribers can tell which
            /// home section changed.
            /// </summary>
            protected override void OnUpdated()
            {
                this._parent.OnMusicUpdated?.Invoke(this._parent, new EventArg<HomeContentCategory>(this._contentType));
            }
        }

        #endregion
    }
}
