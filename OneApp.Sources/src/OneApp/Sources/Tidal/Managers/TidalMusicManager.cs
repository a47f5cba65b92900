/*
 * Gathers TIDAL content for the app and keeps it in public lists and categories.
 * LoadInitialContentAsync loads three things at once: branded promotional playlists named in a
 * JSON file from the cloud content client, the user's mixes and the user's favourite artists.
 * LoadContentAsync runs only when the identity reports authentication. It first loads mood, genre,
 * featured and rising editorial collections, then fills every featured and rising collection. The
 * API and content client are Lazy and resolved on first use through the private properties. The
 * favourites and user-playlist sub-managers built in the constructor share the same Lazy API.
 */
using OneApp.Cloud;
using OneApp.Cloud.DTO.Media;
using OneApp.Core.Models.PRILATOR;
using OneApp.Core.Models.PRILATOR.NewPlaylist;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Tasks;
using OneApp.Logging;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Constants;
using OneApp.Sources.Tidal.Entities;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Strings;
using System.Text;
using System.Text.Json;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.PRILATOR.Playback;
using OneApp.Core.Tasks.Playback;
using OneApp.Core.Tasks.Product;
using OneApp.Core.Tasks.RecentlyPlayed;
using OneApp.Core.Tasks.UserPlaylist;
using OneApp.Core.Interfaces.Managers.Music;

namespace OneApp.Sources.Tidal.Managers
{
    public class TidalMusicManager : ITidalMusicManager
    {
        /// <summary>
        /// The Lazy wrappers themselves, not their values, are handed to the sub-managers and
        /// editorial collections, so none of them forces the API to be created.
        /// </summary>
        private readonly Lazy<ITidalApi> _tidalApi;
        private readonly Lazy<ITidalUserSubscriptionManager> _tidalUserSubscriptionManager;
        private readonly Lazy<IAppContentClient> _appContentClient;

        /// <summary>
        /// Rebuilt by ProcessPlaylistDtoAsync, which clears it before fetching details, so a reader
        /// can see it empty while a load is running.
        /// </summary>
        public List<AppPlaylist> BrandPlaylist { get; private set; } = new();

        public List<MoodsAppCollection> MoodsList { get; private set; } = new();

        public List<GenresAppCollection> GenresList { get; private set; } = new();

        public List<FeaturedAppCollection> EditorialFeatureCollections { get; private set; } = new();

        public List<RisingAppCollection> EditorialRisingCollections { get; private set; } = new();

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("TidalMusicManager");

        public TidalMusicManager(ITidalIdentity tidalIdentity,
            IAppManagers appManagers,
            Lazy<ITidalUserSubscriptionManager> tidalUserSubscriptionManager,
            Lazy<ITidalApi> tidalApi,
            Lazy<IAppContentClient> appContentClient)
        {
            TidalIdentity = tidalIdentity;
            _tidalApi = tidalApi;
            _appContentClient = appContentClient;
            _tidalUserSubscriptionManager = tidalUserSubscriptionManager;
            // Both sub-managers receive the unresolved Lazy API, so building this manager creates
            // no API instance.
            FavouriteManager = new TidalFavouriteManager(tidalApi, tidalIdentity);
            UserPlaylistManager = new TidalUserPlaylistManager(tidalApi, appManagers);
            EditorialUserMixes = new MediaContentCategory<AppTidalMix>(MediaDataTypesEnum.TidalEditorialMixes, true);
            UserArtists = new MediaContentCategory<AppTidalArtist>(MediaDataTypesEnum.TidalArtist, true);
            SessionInformation = new AppSessionTidalInformation();
        }

        /// <summary>
        /// Subscriptions go straight to the identity's event, so this manager keeps no handler list
        /// of its own.
        /// </summary>
        public event EventHandler<bool>? IsSignedIntoTidalChanged
        {
            add => TidalIdentity.IsSignedIntoTidalChanged += value;
            remove => TidalIdentity.IsSignedIntoTidalChanged -= value;
        }

        public ITidalUserSubscriptionManager TidalUserSubscriptionManager => _tidalUserSubscriptionManager.Value;

        public ITidalFavouriteManager FavouriteManager { get; }

        public ITidalUserPlaylistManager UserPlaylistManager { get; }

        public ITidalIdentity TidalIdentity { get; }

        public AppSessionTidalInformation SessionInformation { get; }

        public bool HasValidAccessToken => TidalIdentity.HasValidAccessToken;

        public MediaContentCategory<AppTidalMix> EditorialUserMixes { get; }

        public MediaContentCategory<AppTidalArtist> UserArtists { get; }

        /// <summary>
        /// Gives an empty string when the identity has no user id.
        /// </summary>
        public string UserId => TidalIdentity.UserId?.ToString() ?? string.Empty;

        #region Private properties

        private ITidalApi TidalApi => _tidalApi.Value;

        private IAppContentClient AppContentClient => _appContentClient.Value;

        #endregion

        #region Public methods

        public Task<bool> IsAuthenticatedAsync() => TidalIdentity.IsAuthenticatedAsync();

        /// <summary>
        /// A null or empty id returns an empty list without calling the API. Otherwise the result
        /// is a deferred Select, so new AppTidalTrack wrappers are built each time it is
        /// enumerated.
        /// </summary>
        public async Task<IEnumerable<AppTidalTrack>> GetTidalTrackRadioFromTrackIdAsync(string trackId)
        {
            if (!string.IsNullOrEmpty(trackId))
            {
                var trackRadio = await TidalApi.Details.Track.GetRadioFromTrackAsync(trackId);
                return trackRadio.Items.Select(x => new AppTidalTrack(x));
            }

            return new List<AppTidalTrack>();
        }

        /// <summary>
        /// The three loads run concurrently. The brand-playlist and mixes loads log and swallow
        /// their own errors, but LoadUserArtistsAsync does not, so its exception reaches the caller
        /// through Task.WhenAll.
        /// </summary>
        public async Task LoadInitialContentAsync()
        {
            var tasks = new List<Task>
            {
                GetBrandPlaylistAsync(),
                LoadUserMixesAsync(),
                LoadUserArtistsAsync(),
            };
            await Task.WhenAll(tasks.ToArray());
        }

        public async Task LoadContentAsync()
        {
            try
            {
                // When not authenticated nothing is loaded, and the lists keep whatever they held
                // before.
                if (await TidalIdentity.IsAuthenticatedAsync())
                {
                    var tasks = new List<Task>
                    {
                        GetMoodsAsync(),
                        GetGenresAsync(),
                        GetEditorialFeaturedAsync(),
                        GetEditorialRisingAsync()
                    };
                    // The second phase must wait for this one, because it enumerates
                    // EditorialFeatureCollections and EditorialRisingCollections, which this phase
                    // rebuilds. Moods and genres catch their own errors. A failure in featured or
                    // rising lands in the catch below and skips the second phase.
                    await Task.WhenAll(tasks.ToArray());

                    var collections = new List<Task>();
                    // Select is deferred, but AddRange enumerates it at once, so every
                    // TryLoadAllFromCollectionAsync call starts before the single WhenAll.
                    var featured = EditorialFeatureCollections.Select(x => x.TryLoadAllFromCollectionAsync());
                    var rising = EditorialRisingCollections.Select(x => x.TryLoadAllFromCollectionAsync());
                    collections.AddRange(featured);
                    collections.AddRange(rising);

                    await Task.WhenAll(collections);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so callers of LoadContentAsync cannot see a
                // failure.
                _logger.Error(e, "Failed getting content");
            }
        }

        #endregion

        #region Private methods

        private async Task GetEditorialFeaturedAsync()
        {
            var collections = await TidalApi.Editorials.Featured.GetEditorialCollectionsAsync();
            // The list is cleared only after the API call returns. If that call throws, the
            // previous collections stay in place; the same holds for rising, moods and genres.
            EditorialFeatureCollections.Clear();

            foreach (var c in collections)
            {
                EditorialFeatureCollections.Add(new FeaturedAppCollection(_tidalApi, c));
            }
        }

        private async Task GetEditorialRisingAsync()
        {
            var collections = await TidalApi.Editorials.Rising.GetEditorialCollectionsAsync();
            EditorialRisingCollections.Clear();

            foreach (var c in collections)
            {
                EditorialRisingCollections.Add(new RisingAppCollection(_tidalApi, c));
            }
        }

        private async Task GetBrandPlaylistAsync()
        {
            try
            {
                var dto = await GetTidalPlaylistPromotionDtoAsync();
                // Deserialize returns null for a JSON null document. In that case BrandPlaylist is
                // left untouched, because clearing happens only inside ProcessPlaylistDtoAsync.
                // Exceptions rethrown by the DTO fetch are logged again here.
                if (dto != null)
                {
                    await ProcessPlaylistDtoAsync(dto);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed processing branded playlist");
            }
        }

        private async Task ProcessPlaylistDtoAsync(TidalPlaylistPromotionDto dto)
        {
            // Cleared before any detail request. If one request fails, WhenAll throws and the list
            // stays empty; GetBrandPlaylistAsync catches that.
            BrandPlaylist.Clear();
            // The DTO is enumerated as entries whose Value carries an optional release time and
            // the playlist Uuid.
            if (dto.Any())
            {
                var playListTasks = new List<Task<AppTidalPlaylist>>();
                foreach (var playlist in dto)
                {
                    if (ShouldAddPlaylistIfReleased(playlist.Value.releaseDateTimeUtc))
                    {
                        // Each released entry needs a Uuid. One without it throws here and ends
                        // the whole branded load.
                        playListTasks.Add(TidalApi.Details.Playlist.GetPlaylistsDetailsAsync(playlist.Value.Uuid!.Value));
                    }
                }

                // All detail requests run concurrently. BrandPlaylist still follows the DTO's
                // order because results are read back from the task list in insertion order.
                await Task.WhenAll(playListTasks);
                foreach (var playList in playListTasks)
                {
                    // Result does not block here, since WhenAll has already completed every task.
                    // Each playlist is flagged as branded before it is added.
                    playList.Result.IsPrilatorBrandedPlaylist = true;
                    BrandPlaylist.Add(playList.Result);
                }
            }
        }

        private bool ShouldAddPlaylistIfReleased(DateTime? releaseDateTimeUtc)
        {
            // A missing release time counts as released. With a release time of 10:00 UTC, a check
            // at 09:59 excludes the playlist and one at 10:01 includes it. The comparison is
            // strict, so a release time equal to the current time is excluded.
            return !releaseDateTimeUtc.HasValue || releaseDateTimeUtc.Value < DateTime.UtcNow;
        }

        private async Task<TidalPlaylistPromotionDto?> GetTidalPlaylistPromotionDtoAsync()
        {
            try
            {
                var stream = await AppContentClient.GetContentAsync(TidalConstants.TidalPromotionPlaylistFileUri);
                using var sr = new StreamReader(stream, Encoding.UTF8);
                var json = await sr.ReadToEndAsync();
                // Case-insensitive matching lets JSON keys bind regardless of casing, for example
                // "uuid" to Uuid.
                return JsonSerializer.Deserialize<TidalPlaylistPromotionDto>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed getting promoted playlist dto from cloud");
                // Rethrows after logging so GetBrandPlaylistAsync skips processing and logs its
                // own error.
                throw;
            }
        }

        private async Task GetMoodsAsync()
        {
            try
            {
                var collections = await TidalApi.Editorials.Moods.GetEditorialCollectionsAsync();
                MoodsList.Clear();

                foreach (var c in collections)
                {
                    MoodsList.Add(new MoodsAppCollection(_tidalApi, c));
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get TIDAL moods");
            }
        }

        private async Task GetGenresAsync()
        {
            try
            {
                var collections = await TidalApi.Editorials.Genres.GetEditorialCollectionsAsync();
                GenresList.Clear();

                foreach (var c in collections)
                {
                    GenresList.Add(new GenresAppCollection(_tidalApi, c));
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get TIDAL genres");
            }
        }

        private async Task LoadUserMixesAsync()
        {
            try
            {
                var data = await TidalApi.Mixes.GetMyMixesAsync();
                var appMixList = data.Select(p => new AppTidalMix(p)).ToList() ?? new List<AppTidalMix>();
                // Items is replaced as a whole. When the request throws, the previous mixes stay
                // in place.
                EditorialUserMixes.Items = appMixList;
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to get TIDAL mixes");
            }
        }

        private async Task LoadUserArtistsAsync()
        {
            // There is no try/catch here, so a failure propagates through LoadInitialContentAsync
            // to its caller. Each favourite entry wraps its artist in Item.
            var data = await TidalApi.Favorites.GetArtistsAsync();
            var appList = data.Items.Select(p => new AppTidalArtist(p.Item)).ToList() ?? new List<AppTidalArtist>();
            UserArtists.Items = appList;
        }
        #endregion
    }
}
