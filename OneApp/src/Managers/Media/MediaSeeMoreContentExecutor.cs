/*
 * Routes a tap on an item in a see-more list to playback. The list kind is fixed at construction,
 * so each instance always reports the same container type for the tracks it plays. PlayMediaItem
 * checks the item's data source. AppTrack items go to MediaItemSelector.TrackItemSelected with the
 * container type derived from that list kind and the tracks the queue is built from. Every other
 * item goes to MediaItemSelector.MediaItemSelected.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Helpers.Media;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;

namespace OneApp.Managers.Media;

public class MediaSeeMoreContentExecutor
{
    /// <summary>
    /// The list kind this instance serves. Only ConvertToContainerTypeEnum reads it, so it decides
    /// the container type sent with every track selection made through this instance.
    /// </summary>
    private readonly MediaDataTypesEnum _dataType;

    public MediaSeeMoreContentExecutor(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, MediaDataTypesEnum dataType)
    {
        _dataType = dataType;
        // The selector is created here from the passed services rather than injected, so each
        // executor has its own instance.
        MediaItemSelector = new MediaItemSelector(appServices, appManagers, musicManager);
    }

    protected MediaItemSelector MediaItemSelector { get; }

    public void PlayMediaItem(MediaItemViewModelBase trackItemViewModel, string contentId, IEnumerable<ITrack> trackPlaylistSource)
    {
        // Only items whose DataSource is an AppTrack get the content id, container type and track
        // list. Any other item takes the generic selection path with no list context.
        if (trackItemViewModel.DataSource is AppTrack)
        {
            MediaItemSelector.TrackItemSelected(trackItemViewModel, contentId, ConvertToContainerTypeEnum(), trackPlaylistSource);
        }
        else
        {
            MediaItemSelector.MediaItemSelected(trackItemViewModel);
        }
    }

    /// <summary>
    /// Maps the list kind to the container type passed with a track selection. Many list kinds
    /// collapse onto one value. For example, HomepageMixes and SimilarTracks both give Playlist,
    /// and ArtistTracks and GuestArtistPlaylistTracks both give ArtistTopTracks. Any value not
    /// listed falls through to Artist, so the switch never throws.
    /// </summary>
    private ContainerTypeEnum ConvertToContainerTypeEnum()
    {
        return _dataType switch
        {
            MediaDataTypesEnum.ReccomendedTracksBasedOnAlbumSelection => ContainerTypeEnum.Album,
            MediaDataTypesEnum.AlbumTracks => ContainerTypeEnum.Track,
            MediaDataTypesEnum.ReccomendedTracksSelection => ContainerTypeEnum.Recommendation,
            MediaDataTypesEnum.ArtistTracks => ContainerTypeEnum.ArtistTopTracks,
            MediaDataTypesEnum.HomepageMixes => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageFavoriteMixes => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageForYou => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageDailyDiscovery => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageNewTracksAlbums => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageFeatured => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageYourPlaylists => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageYourAlbums => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageYourMixes => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageLatestTracks => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageLatestRelease => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageLatestReleaseByOthers => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageReccomendedAlbums => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.HomepageFromYourHistory => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.ReccomendedTracksBasedOnHistoryTrackSelection => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.SimilarTracks => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.Album => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.MyMusicLovedTracks => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.OfflineMyMusicLovedTracks => ContainerTypeEnum.Playlist,
            MediaDataTypesEnum.Playlist => ContainerTypeEnum.Track,
            MediaDataTypesEnum.SearchTracks => ContainerTypeEnum.Track,
            MediaDataTypesEnum.GuestArtistPlaylistTracks => ContainerTypeEnum.ArtistTopTracks,
            MediaDataTypesEnum.ArtistsToFollow => ContainerTypeEnum.Album,
            MediaDataTypesEnum.TracksToListenToSearch => ContainerTypeEnum.Track,
            MediaDataTypesEnum.AlbumsToListenToSearch => ContainerTypeEnum.Artist,
            MediaDataTypesEnum.Tracks => ContainerTypeEnum.Track,
            MediaDataTypesEnum.Artist => ContainerTypeEnum.Artist,
            _ => ContainerTypeEnum.Artist
        };
    }
}
