/*
 * Builds the Tidal overview rows in two stages and returns them as new lists, leaving it to the
 * caller to add them to a view. The initial stage loads the manager's initial content and returns
 * a brand card, user mixes and user artists. The secondary stage loads the rest and returns genre
 * and mood rows followed by rows for each editorial collection. Both stages return an empty list
 * when the manager has no valid access token after loading.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Builders.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Factories.Media;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Media;
using CommunityToolkit.Mvvm.Input;
using OneApp.Logging;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.ViewModels.Music;

public class TidalMediaOverviewContentRetriever
{
    private readonly ITidalMusicManager _tidalMusicManager;
    private readonly BrandContentExecutor _brandContentExector;
    private readonly MediaCategoryBuilder _categoryBuilder;
    private List<MediaCategoryViewModelBase> _cachedCategories = [];
    private Task<List<MediaCategoryViewModelBase>>? _loadingTask;

    public TidalMediaOverviewContentRetriever(IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        IMediaActionSheetManager mediaSheetManager,
        Lazy<ITidalApi> tidalApi)
    {
        _tidalMusicManager = musicManager.TidalMusicManager;
        // The executor gets the Lazy API wrapper as it was passed in.
        _brandContentExector = new BrandContentExecutor(musicManager, tidalApi);
        var mediaCategoryFactories = new MediaCategoryFactories(appServices: appServices, appManagers: appManagers, musicManager: musicManager, mediaSheetManager: mediaSheetManager);
        _categoryBuilder = new MediaCategoryBuilder(mediaCategoryFactories);
    }

    public async Task<List<MediaCategoryViewModelBase>> LoadSecondaryContentAsync()
    {
        await _tidalMusicManager.LoadContentAsync();
        return SetupTidalMusicPage();
    }

    public async Task<List<MediaCategoryViewModelBase>> LoadInitialContentAsync()
    {
        await _tidalMusicManager.LoadInitialContentAsync();
        return SetupTidalMusicPageInitial();
    }

    private List<MediaCategoryViewModelBase> SetupTidalMusicPageInitial()
    {
        var mediaOverviewContent = new List<MediaCategoryViewModelBase>();
        // The token is checked after loading, so a failed or missing sign-in yields an empty list
        // rather than an exception.
        if (_tidalMusicManager.HasValidAccessToken)
        {
            // Tapping a brand card plays that playlist through the brand content executor.
            _categoryBuilder.AddBrandCardCategory(mediaOverviewContent, _tidalMusicManager.BrandPlaylist,
                new RelayCommand<AppPlaylist>(async (item) => await _brandContentExector.PlayBrandContentAsync(item)));
            _categoryBuilder.AddListCategory(mediaOverviewContent, _tidalMusicManager.EditorialUserMixes, true);
            _categoryBuilder.AddListCategory(mediaOverviewContent, _tidalMusicManager.UserArtists, true);
        }

        return mediaOverviewContent;
    }

    private List<MediaCategoryViewModelBase> SetupTidalMusicPage()
    {
        var mediaOverviewContent = new List<MediaCategoryViewModelBase>();
        if (_tidalMusicManager.HasValidAccessToken)
        {
            _categoryBuilder.AddFlexCategory(mediaOverviewContent, FeatureResources.TidalEditorialGenrePlaylists, _tidalMusicManager.GenresList);
            _categoryBuilder.AddFlexCategory(mediaOverviewContent, FeatureResources.TidalEditorialMoodPlaylists, _tidalMusicManager.MoodsList);
            // Feature collections may promote one playlist row to a feature row and pass no
            // editorial name. Rising collections below pass their header label as the editorial
            // name.
            AddListOfCollection(mediaOverviewContent, _tidalMusicManager.EditorialFeatureCollections, displayFirstPlaylistAsFeature: true);
            AddListOfCollection(mediaOverviewContent, _tidalMusicManager.EditorialRisingCollections, FeatureResources.HeaderLabelRising);
        }

        return mediaOverviewContent;
    }

    /// <summary>
    /// Each collection adds four rows in a fixed order: playlists, artists, albums and suggested
    /// tracks. Each row is titled with the collection name, a space and a resource suffix. For
    /// example, a collection named Jazz gets "Jazz " followed by the playlists label.
    /// </summary>
    private void AddListOfCollection(List<MediaCategoryViewModelBase> mediaCategories, IEnumerable<AppCollection> collections, string editorialName = "", bool displayFirstPlaylistAsFeature = false)
    {
        bool hasAddedFeature = false;
        foreach (var collection in collections)
        {
            string collectionName = collection.Collection.Name;
            string playlistTitle = $"{collectionName} {FeatureResources.HeaderLabelPlaylists}";
            string artistTitle = $"{collectionName} {FeatureResources.HeaderLabelArtists}";
            string albumTitle = $"{collectionName} {FeatureResources.HeaderLabelAlbums}";
            string trackTitle = $"{collectionName} {FeatureResources.HeaderLabelTracks}";
            bool collectionHasPlaylists = collection.Playlists.Items.Count > 0;

            // Only the first collection that has at least one playlist gets the feature row.
            // Collections before it with no playlists, and every collection after it, get a normal
            // playlist row. For example, with collections A (0 playlists), B (3) and C (5), A gets
            // a list, B a feature and C a list.
            if (displayFirstPlaylistAsFeature && !hasAddedFeature && collectionHasPlaylists)
            {
                _categoryBuilder.AddFeatureCategory(mediaCategories, playlistTitle, collection, collection.PlaylistDataType);
                hasAddedFeature = true;
            }
            else
            {
                _categoryBuilder.AddListCategory(mediaCategories, playlistTitle, collection.PlaylistDataType, collection.Playlists.Items, collection.Collection.Path, editorialName);
            }
            // Artist, album and track rows are added even when the collection's playlists became
            // the feature row.
            _categoryBuilder.AddListCategory(mediaCategories, artistTitle, collection.ArtistDataType, collection.Artists.Items, collection.Collection.Path, editorialName);
            _categoryBuilder.AddListCategory(mediaCategories, albumTitle, collection.AlbumDataType, collection.Albums.Items, collection.Collection.Path, editorialName);
            // Tracks go through the suggested-category builder rather than a list row, with the
            // collection path and editorial name passed along.
            _categoryBuilder.AddSuggestedCategory(mediaCategories, trackTitle, collection.TrackDataType, collection.Tracks.Items, collection.Collection.Path, editorialName, false);
        }            
    }
}
