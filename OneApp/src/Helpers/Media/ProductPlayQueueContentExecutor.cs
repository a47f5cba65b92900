/*
 * Forwards play requests to the currently selected product. It queues DLNA and provider tracks
 * through its play queue manager and starts net radio through its playback manager. Most entry
 * points first publish a playback-started analytics message when a product is selected, and return
 * false when the needed manager is missing. Shuffle is applied before DLNA tracks are queued but
 * after PlayTracksNowAsync fills the queue, and BNR-capable products toggle shuffle through
 * NewPlayback instead.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Helpers.Environment;
using OneApp.Logging;
using OneApp.Sources.Radio.Models;
using OneApp.Strings;
using System.Linq;

namespace OneApp.Helpers.Media;

public class ProductPlayQueueContentExecutor(
    IAppServices appServices,
    IAppManagers appManagers,
    IAppConfiguration appConfiguration,
    IFeatureFlagManager featureFlagManager,
    Lazy<ITinyMessengerHub> tinyMessengerHub)
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductPlayQueueContentExecutor));

    private const string FaultyTrackCode = "-1";
    /// <summary>
    /// Analytics source names for DLNA and net radio plays. Provider-based methods use the enum
    /// name instead.
    /// </summary>
    private const string HomeMediaSourceKey = "HomeMedia";
    private const string NetRadioSourceKey = "NetRadio";

    private readonly IAppServices _appServices = appServices;
    private readonly IAppManagers _appManagers = appManagers;
    private readonly IFeatureFlagManager _featureFlagManager = featureFlagManager;
    private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub = tinyMessengerHub;
    private readonly ProductAndAppEnvironmentHelper _environmentHelper = new(appManagers, appConfiguration);

    /// <summary>
    /// Each access re-reads the selected product, so this is null whenever no product, or no queue,
    /// is selected.
    /// </summary>
    private IProductPlayQueueManager? PlayQueueManager => _appManagers.ProductManager.SelectedProduct?.PlayQueue;
    private IProductPlaybackManager? PlaybackManager => _appManagers.ProductManager.SelectedProduct?.Playback;
    /// <summary>
    /// The messenger hub is resolved on first use, when the first analytics message is published.
    /// </summary>
    private ITinyMessengerHub TinyMessengerHub => _tinyMessengerHub.Value;

    /// <summary>
    /// NextTrack plays now, OptionalTrack plays next and LastTrack appends. Any other action
    /// returns false, but only after shuffle has already been changed.
    /// </summary>
    public async Task<bool> PlayDlnaTrackAsync(ITrack track, ContentPlaybackActionTypeEnum actionType, bool shuffle = false)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            // This is published before the queue check, so analytics records a start even when
            // playback then fails.
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, HomeMediaSourceKey));
        }

        if (PlayQueueManager == null)
        {
            ShowProductNotSelectedNotification();

            return false;
        }

        // Shuffle is set before queueing so the new track is added under the requested order.
        await SetShuffleSettingsAsync(PlayQueueManager, shuffle);

        return actionType switch
        {
            ContentPlaybackActionTypeEnum.NextTrack => await PlayQueueManager.PlayDlnaTrackNowAsync(track),
            ContentPlaybackActionTypeEnum.OptionalTrack => await PlayQueueManager.PlayDlnaTrackNextAsync(track),
            ContentPlaybackActionTypeEnum.LastTrack => await PlayQueueManager.PlayDlnaTrackLastAsync(track),
            _ => false,
        };
    }

    /// <summary>
    /// Same flow as PlayDlnaTrackAsync, with index passed through to select the starting track in
    /// the list.
    /// </summary>
    public async Task<bool> PlayDlnaTracksAsync(List<ITrack> tracks, int index, ContentPlaybackActionTypeEnum actionType, bool shuffle = false)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, HomeMediaSourceKey));
        }
        if (PlayQueueManager == null)
        {
            ShowProductNotSelectedNotification();

            return false;
        }

        await SetShuffleSettingsAsync(PlayQueueManager, shuffle);

        return actionType switch
        {
            ContentPlaybackActionTypeEnum.NextTrack => await PlayQueueManager.PlayDlnaTracksNowAsync(tracks, index),
            ContentPlaybackActionTypeEnum.OptionalTrack => await PlayQueueManager.PlayDlnaTracksNextAsync(tracks, index),
            ContentPlaybackActionTypeEnum.LastTrack => await PlayQueueManager.PlayDlnaTracksLastAsync(tracks, index),
            _ => false,
        };
    }

    public async Task<bool> PlayTrackAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, musicProviderType.ToString()));
        }

        // With no queue manager this returns false without the notification the DLNA methods show.
        // With one, the queue is cleared first so the track replaces it.
        if (PlayQueueManager != null)
        {
            await PlayQueueManager.ClearQueueAsync();
            return await PlayQueueManager.PlayTrackNowAsync(track, musicProviderType);
        }
        return false;
    }

    public async Task<bool> PlayRadioAsync(AppRadio track)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, NetRadioSourceKey));
        }
        // The && short-circuits, so nothing is started when no playback manager exists.
        return PlaybackManager != null && await PlaybackManager.StartNetRadioStationAsync(track.NetRadioItem);
    }

    /// <summary>
    /// Unlike PlayTrackLastAsync, this publishes no analytics message.
    /// </summary>
    public async Task<bool> PlayTrackNextAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        if (PlayQueueManager != null)
        {
            Unfinished.Tidal.FUTURE("Change the method so it doesnt expect a viewmodel");
            return await PlayQueueManager.PlayTrackNextAsync(track, musicProviderType);
        }
        return false;
    }

    public async Task<bool> PlayTrackLastAsync(AppTrack track, MusicProviderTypesEnum musicProviderType)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, musicProviderType.ToString()));
        }

        if (PlayQueueManager != null)
        {
            Unfinished.Tidal.FUTURE("Change the method so it doesnt expect a viewmodel");
            return await PlayQueueManager.PlayTrackLastAsync(track, musicProviderType);
        }
        return false;
    }

    public async Task<bool> PlayTracksLastAsync(IEnumerable<AppTrack> tracks, string listOfTracksId, ContainerTypeEnum containerType, MusicProviderTypesEnum musicProviderType)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, musicProviderType.ToString()));
        }

        if (PlayQueueManager != null)
        {
            // Only available tracks are queued, and ToList materialises the filter before the
            // call. If none are available, an empty list is passed on.
            var filteredTracks = tracks.Where(x => x.IsAvailable);
            return await PlayQueueManager.PlayTracksLastAsync(filteredTracks.ToList(), containerType, musicProviderType, listOfTracksId);
        }
        return false;
    }

    public async Task<bool> PlayTracksNextAsync(IEnumerable<AppTrack> tracks, string listOfTracksId, ContainerTypeEnum containerType, MusicProviderTypesEnum musicProviderType)
    {
        if (PlayQueueManager != null)
        {
            var filteredTracks = tracks.Where(x => x.IsAvailable);

            // Cast succeeds only if every AppTrack is an ITrack. It runs when ToList enumerates.
            var castedTracks = filteredTracks.Cast<ITrack>().ToList();

            return await PlayQueueManager.PlayTracksNextAsync(castedTracks, containerType, musicProviderType, false, listOfTracksId);
        }
        return false;
    }

    public async Task<bool> PlayTracksFromSelectionAsync(IEnumerable<AppTrack> tracks, string listOfTracksId, ContainerTypeEnum containerType, MusicProviderTypesEnum musicProviderType, int trackIndex)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, musicProviderType.ToString()));
        }

        if (PlayQueueManager != null)
        {
            var filteredTracks = tracks.Where(x => x.IsAvailable);

            var castedTracks = filteredTracks.Cast<ITrack>().ToList();

            return await PlayQueueManager.PlayTracksFromSelectionAsync(castedTracks, trackIndex, containerType, musicProviderType, listOfTracksId);
        }
        return false;
    }

    public async Task<bool> PlayTracksNowAsync(IEnumerable<AppTrack> tracks, string listOfTracksId, ContainerTypeEnum containerType, MusicProviderTypesEnum musicProviderType, bool shuffle = false, int index = 0, MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.Default)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;
        if (selectedProduct != null)
        {
            TinyMessengerHub.Publish(PlaybackStartedAnalyticsMessage.PlaybackStarted(selectedProduct.ProductInfo, musicProviderType.ToString()));
        }

        if (PlayQueueManager != null)
        {
            // The queue is cleared before filtering, so a list with no available tracks still
            // empties it.
            await PlayQueueManager.ClearQueueAsync();
            var filteredTracks = tracks.Where(x => x.IsAvailable);

            var castedTracks = filteredTracks.Cast<ITrack>().ToList();
            var playResult = await PlayQueueManager.PlayTracksNowAsync(castedTracks, containerType, musicProviderType, true, listOfTracksId, index, sortingOption);

            // Shuffle is applied after the queue is filled, unlike the DLNA methods.
            await SetShuffleSettingsAsync(PlayQueueManager, shuffle);

            return playResult;
        }
        return false;
    }

    private async Task SetShuffleSettingsAsync(IProductPlayQueueManager productPlayQueueManager, bool shuffle)
    {
        var selectedProduct = _appManagers.ProductManager.SelectedProduct;

        // BNR-capable products change shuffle through NewPlayback, which only offers a toggle.
        if (selectedProduct is { ProductType.Capabilities.BnrCapabilities.SupportsBnr: true })
        {
            // Toggling happens only when the current shuffle flag (Item2) differs from the
            // request. A null NewPlayback makes the left side true, but the second condition then
            // blocks the call.
            if (selectedProduct.NewPlayback?.QueueStateBehavior.Value.Item2 != shuffle && selectedProduct.NewPlayback != null)
            {
                await selectedProduct.NewPlayback.ToggleShuffleAsync();
            }

            // Returning here keeps BNR products off the queue-settings path below.
            return;
        }

        await productPlayQueueManager.SetPlayQueueSettingsAsync(shuffle, false);
    }

    /// <summary>
    /// Only the DLNA methods show this notification when no queue manager is available.
    /// </summary>
    private void ShowProductNotSelectedNotification() => _appServices.Notification.ShowNotification(
        new NotificationMessage(FeatureResources.PlayerDrawerNoSelectedProduct, NotificationType.Info)
    );
}
