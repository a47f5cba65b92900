/*
 * Builds play and shuffle button requests for a see-more media list and plays the listed tracks
 * when a button's command runs. CreateMediaButtonRequests records the data type and id, while
 * SupplyWithContent and ChangeSortingType store the items and the sort order. The commands read
 * all of these when a button is pressed, not when it is created. Playback goes through the music
 * manager's content executor, and the container is chosen by the selected music provider.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Enums.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Applications;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Providers.Media;

public class MediaSeeMoreTrackMediaButtonProvider
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaSeeMoreTrackMediaButtonProvider));

    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly INewMusicManager _musicManager;
    private readonly Lazy<ITidalApi> _tidalApi;

    /// <summary>
    /// Starts empty, so a press before any content is supplied shows the no-tracks notification.
    /// </summary>
    private List<MediaItemViewModelBase> _mediaItems = new();
    /// <summary>
    /// Holds the enum's default value until ChangeSortingType is called; only the Tidal path reads
    /// it.
    /// </summary>
    private MediaSortingOptionsEnum _sortingOption;

    private MediaDataTypesEnum _dataType = MediaDataTypesEnum.Track;
    /// <summary>
    /// Used as the container id on the non-Tidal playback path.
    /// </summary>
    private string _id = string.Empty;

    public MediaSeeMoreTrackMediaButtonProvider(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        Lazy<ITidalApi> tidalApi)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _musicManager = musicManager;
        _tidalApi = tidalApi;
    }

    public List<MediaActionButtonContainerRequest> CreateMediaButtonRequests(MediaDataTypesEnum mediaDataType, string id)
    {
        _dataType = mediaDataType;
        _id = id ?? string.Empty;

        var shuffleButtonViewModel = new MediaActionButtonViewModel(ImageType.ShuffleOn, FeatureResources.GeneralShuffle)
        {
            OuterCommand = new Command(PlayContentShuffled)
        };

        var playButtonViewModel = new MediaActionButtonViewModel(ImageType.GeneralPlayButton, FeatureResources.Play, isDarkButtonStyle: true)
        {
            OuterCommand = new Command(PlayContent)
        };

        List<MediaActionButtonContainerRequest> requests = new();

        // Null when no product is selected, and the check below treats that like a non-Mozart
        // product.
        var isMozartProduct = _appManagers.ProductManager.SelectedProduct?.IsMozartProduct();
        var isExternalMusicProviderSource = _musicManager.SelectedMusicProvider == MusicProviderTypesEnum.DeezerTracks;

        // A Mozart product with any provider other than DeezerTracks gets half-width shuffle and
        // play buttons, in that order. A Mozart product with DeezerTracks gets an empty list.
        // Every other case, including no selected product, gets a single full-width play button.
        if (isMozartProduct == true)
        {
            if (!isExternalMusicProviderSource)
            {
                requests.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, shuffleButtonViewModel));
                requests.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Half, playButtonViewModel));
            }
        }
        else
        {
            requests.Add(new MediaActionButtonContainerRequest(ButtonSizeTypesEnum.Full, playButtonViewModel));
        }

        return requests;
    }

    public void ChangeSortingType(MediaSortingOptionsEnum sortingOption)
    {
        _sortingOption = sortingOption;
    }

    public void SupplyWithContent(List<MediaItemViewModelBase> mediaItems)
    {
        // Stores the caller's list reference, so later changes to that same list are seen at
        // playback.
        _mediaItems = mediaItems;
    }

    private void PlayContentShuffled()
    {
        PlayContent(true);
    }

    private void PlayContent()
    {
        PlayContent(false);
    }

    private void PlayContent(bool useShuffle)
    {
        // Cast is deferred, so an item whose DataSource is not an AppTrack throws only when the
        // sequence is enumerated, first at Any.
        var tracks = _mediaItems.Select(x => x.DataSource).Cast<AppTrack>();

        if (tracks.Any())
        {
            // Only MusicProviderTypesEnum.Tidal takes the collection path; every other provider
            // goes through PlayDeezerTracks.
            if (_musicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                PlayTidalMyCollectionTracks(tracks, useShuffle, _sortingOption);
            }
            else
            {
                PlayDeezerTracks(tracks, useShuffle);
            }
        }
        else
        {
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.TidalErrorMessageFailedToFindAvailableTracks));
        }
    }

    private void PlayDeezerTracks(IEnumerable<AppTrack> tracks, bool useShuffle)
    {
        // Playback is started without awaiting it. Failures reach the callback and are logged, not
        // shown to the user.
        BackgroundTask.RunNonBlocking(_musicManager.ContentExecutor.PlayTracksNowAsync(tracks, _id, ContainerTypeEnum.Collection, useShuffle), exc =>
        {
            _logger.Error(exc, "Media playback failed");
        });
    }

    private void PlayTidalMyCollectionTracks(IEnumerable<AppTrack> tracks, bool useShuffle, MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.Ascending)
    {
        // A mismatched data type is only logged, and playback still goes ahead.
        if (_dataType != MediaDataTypesEnum.TidalMyCollectionTracks)
        {
            _logger.Warn("Trying to play my collection tidal tracks, but datatype looks different");
        }

        // The container id is the Tidal user id, or an empty string when that is null, not the
        // stored _id.
        BackgroundTask.RunNonBlocking(_musicManager.ContentExecutor.PlayTracksNowAsync(tracks, _tidalApi.Value.Identity.UserId ?? string.Empty, ContainerTypeEnum.TidalMyCollectionTracks, useShuffle, 0, sortingOption), exc =>
        {
            _logger.Error(exc, "Media playback failed");
        });
    }
}
