using OneApp.Core.Interfaces.Playback;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Deezer.Retrievers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Retrievers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Retriever;

namespace OneApp.Sources.Shared.Retrievers;

/// <summary>
/// One entry point to the content of every music source: the TIDAL, Deezer and radio retrievers,
/// and the lists the music managers keep. Nothing is resolved until a call needs it.
/// </summary>
public class MediaContentRetriever
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaContentRetriever));

    private readonly Lazy<IDeezerMusicManager> _deezerMusicManager;
    private readonly Lazy<ITidalMusicManager> _tidalMusicManager;

    public MediaContentRetriever(
        Lazy<IDeezerMusicManager> deezerMusicManager,
        Lazy<ITidalMusicManager> tidalMusicManager,
        Lazy<IDeezerApi> deezerApi,
        Lazy<ITidalApi> tidalApi,
        Lazy<INetRadioClient> netRadioClient)
    {
        _deezerMusicManager = deezerMusicManager;
        _tidalMusicManager = tidalMusicManager;

        Tidal = new TidalMediaContentRetriever(tidalApi);
        Deezer = new DeezerMediaContentRetriever(deezerApi);
        Radio = new RadioContentRetriever(netRadioClient);
    }

    public TidalMediaContentRetriever Tidal { get; }

    public DeezerMediaContentRetriever Deezer { get; }

    public RadioContentRetriever Radio { get; }

    /// <summary>
    /// Gets the items of one kind of list. contentIdOrPath is what that kind is fetched by: the
    /// artist, album, playlist, mix or track id, the editorial path, or Deezer's tracks URL; lists
    /// of the user and the managers' cached lists ignore it. shouldGetAllTracks fetches every page
    /// instead of the first. A kind with no source gives an empty list.
    /// </summary>
    public async Task<IEnumerable<IContentItem>> GetItemsFromApiAsync(MediaDataTypesEnum dataType, string contentIdOrPath, bool shouldGetAllTracks = false)
    {
        switch (dataType)
        {
            // TIDAL artist, album, playlist, mix and radio contents, by id.
            case MediaDataTypesEnum.TidalArtistTopTracks:
                return await Tidal.Details.GetTidalArtistTopTracksAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalArtistAlbums:
                return await Tidal.Details.GetTidalArtistAlbumsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalArtistSinglesTracks:
                return await Tidal.Details.GetTidalArtistSinglesAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalArtistCompilations:
                return await Tidal.Details.GetTidalArtistCompilationsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalAlbumTracks:
                return await Tidal.Details.GetTidalAlbumTracksAsync(contentIdOrPath);
            case MediaDataTypesEnum.TidalPlaylistTracks:
                return await Tidal.Details.GetTidalPlaylistTracksAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalMixTracks:
                return await Tidal.Mixes.GetTidalMixTracksAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalTrackRadioTracks:
                return await Tidal.Details.GetTidalTrackRadioAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalArtistRadioTracks:
                return await Tidal.Details.GetTidalArtistRadioAsync(contentIdOrPath, shouldGetAllTracks);

            // TIDAL editorial collections, by path.
            case MediaDataTypesEnum.TidalEditorialMoodPlaylists:
                return await Tidal.Editorial.GetTidalMoodPlaylistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialMoodArtists:
                return await Tidal.Editorial.GetTidalMoodArtistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialMoodAlbums:
                return await Tidal.Editorial.GetTidalMoodAlbumsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialMoodTracks:
                return await Tidal.Editorial.GetTidalMoodTracksAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialGenrePlaylists:
                return await Tidal.Editorial.GetTidalGenrePlaylistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialGenreArtists:
                return await Tidal.Editorial.GetTidalGenreArtistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialGenreAlbums:
                return await Tidal.Editorial.GetTidalGenreAlbumsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialGenreTracks:
                return await Tidal.Editorial.GetTidalGenreTracksAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialRisingPlaylists:
                return await Tidal.Editorial.GetTidalRisingPlaylistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialRisingArtists:
                return await Tidal.Editorial.GetTidalRisingArtistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialRisingAlbums:
                return await Tidal.Editorial.GetTidalRisingAlbumsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialRisingTracks:
                return await Tidal.Editorial.GetTidalRisingTracksAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialFeaturedPlaylists:
                return await Tidal.Editorial.GetTidalFeaturedPlaylistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialFeaturedArtists:
                return await Tidal.Editorial.GetTidalFeaturedArtistsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialFeaturedAlbums:
                return await Tidal.Editorial.GetTidalFeaturedAlbumsAsync(contentIdOrPath, shouldGetAllTracks);
            case MediaDataTypesEnum.TidalEditorialFeaturedTracks:
                return await Tidal.Editorial.GetTidalFeaturedTracksAsync(contentIdOrPath, shouldGetAllTracks);

            // The TIDAL user's own collection.
            case MediaDataTypesEnum.TidalMyCollectionTracks:
                return await Tidal.MyCollection.GetTidalMyCollectionTracksAsync(shouldGetAllTracks);
            case MediaDataTypesEnum.TidalMyCollectionArtists:
                return await Tidal.MyCollection.GetTidalMyCollectionArtistsAsync(shouldGetAllTracks);
            case MediaDataTypesEnum.TidalMyCollectionAlbums:
                return await Tidal.MyCollection.GetTidalMyCollectionAlbumsAsync(shouldGetAllTracks);
            case MediaDataTypesEnum.TidalMyCollectionPlaylists:
                return await Tidal.MyCollection.GetAllPlaylistsForUser(shouldGetAllTracks);
            case MediaDataTypesEnum.TidalUserPlaylists:
            case MediaDataTypesEnum.TidalPageSelectPlaylist:
                return await Tidal.MyCollection.GetTidalUserPlaylistsAsync(shouldGetAllTracks);
            case MediaDataTypesEnum.TidalMyCollectionMixes:
            case MediaDataTypesEnum.TidalEditorialMixes:
                return await Tidal.Mixes.GetTidalMyMixesAsync();
            case MediaDataTypesEnum.TidalMyCollectionPRILATORPlaylists:
                return _tidalMusicManager.Value.BrandPlaylist.ToList();

            // Deezer contents: artists by id, track lists by their tracks URL.
            case MediaDataTypesEnum.DeezerArtistTopTracks:
                return await Deezer.Artists.GetDeezerArtistTopTracksAsync(contentIdOrPath);
            case MediaDataTypesEnum.DeezerArtistAlbums:
                return await Deezer.Artists.GetDeezerArtistAlbumsAsync(contentIdOrPath);
            case MediaDataTypesEnum.DeezerArtistRelatedArtists:
                return await Deezer.Artists.GetDeezerRelatedArtistsAsync(contentIdOrPath);
            case MediaDataTypesEnum.DeezerPlaylistTracks:
            case MediaDataTypesEnum.DeezerAlbumTracks:
                return await Deezer.GetDeezerTracksAsync(contentIdOrPath);

            // Deezer lists the manager keeps.
            case MediaDataTypesEnum.DeezerPageChartTracks:
            case MediaDataTypesEnum.DeezerChartTrack:
                return _deezerMusicManager.Value.TrackChart.Items.ToList();
            case MediaDataTypesEnum.DeezerPageChartPlaylists:
            case MediaDataTypesEnum.DeezerChartPlaylist:
                return _deezerMusicManager.Value.PlaylistChart.Items.ToList();
            case MediaDataTypesEnum.DeezerPageRecommendedPlaylists:
            case MediaDataTypesEnum.DeezerRecommendedPlaylist:
                return _deezerMusicManager.Value.RecommendedPlaylists.Items.ToList();
            case MediaDataTypesEnum.DeezerPageRecommendedArtists:
            case MediaDataTypesEnum.DeezerRecommendedArtist:
                return _deezerMusicManager.Value.RecommendedArtists.Items.ToList();
            case MediaDataTypesEnum.DeezerFavoriteTrack:
                return _deezerMusicManager.Value.FavoriteTracks.Items.ToList();
            case MediaDataTypesEnum.DeezerFavoriteArtist:
                return _deezerMusicManager.Value.FavoriteArtists.Items.ToList();
            case MediaDataTypesEnum.DeezerFavoriteAlbum:
                return _deezerMusicManager.Value.FavoriteAlbums.Items.ToList();
            case MediaDataTypesEnum.DeezerFavoritePlaylist:
                return _deezerMusicManager.Value.FavoritePlaylists.Items.ToList();
            case MediaDataTypesEnum.DeezerEditorial:
                return _deezerMusicManager.Value.Editorials.Items.ToList();

            // Internet radio.
            case MediaDataTypesEnum.NetRadioDbRadioFavouritesStations:
            case MediaDataTypesEnum.NetRadioFavorites:
            case MediaDataTypesEnum.RadioFavorites:
            case MediaDataTypesEnum.Radio:
                return await Radio.GetFavouritesAsync();
            case MediaDataTypesEnum.NetRadioDbRadioNearMeStations:
            case MediaDataTypesEnum.NetRadioNearby:
            case MediaDataTypesEnum.RadioNearby:
            case MediaDataTypesEnum.RadioPlaylist:
                return await Radio.GetNearbyAsync();

            default:
                _logger.Warn($"No source for the data type {dataType}; id={contentIdOrPath}");
                return [];
        }
    }
}
