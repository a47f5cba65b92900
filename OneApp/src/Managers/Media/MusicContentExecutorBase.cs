/*
 * Shared base for provider-specific playback executors. Each public play method forwards to a
 * ProductPlayQueueContentExecutor and turns its boolean result into user notifications. Track and
 * track-list methods first run CanPlayContentAsync, which requires a selected product and matching
 * product and app environments, and pass the subclass's MusicProviderType along. Single-track
 * methods also reject tracks marked unavailable before that check. The DLNA and radio methods skip
 * every check and go straight to the queue executor. PlayTracksNextAsync, PlayTrackNextAsync and
 * PlayTrackLastAsync also show a play-queue-added notification after forwarding.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Enums.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Helpers.Environment;
using OneApp.Helpers.Media;
using OneApp.Logging;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using static OneApp.Unfinished;

namespace OneApp.Managers.Media;

public abstract class MusicContentExecutorBase : IContentPlaybackExecutor
{
    /// <summary>
    /// Supplied by each subclass and passed with every AppTrack call to the queue executor. The
    /// DLNA and radio calls do not use it.
    /// </summary>
    protected abstract MusicProviderTypesEnum MusicProviderType { get; }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MusicContentExecutorBase));

    protected MusicContentExecutorBase(
        IAppManagers appManagers,
        IAppServices appServices,
        IAppConfiguration appConfiguration,
        IFeatureFlagManager featureFlagManager,
        Lazy<ITinyMessengerHub> tinyMessengerHub)
    {
        AppManagers = appManagers;
        AppServices = appServices;
        FeatureFlagManager = featureFlagManager;
        // The queue executor and environment helper are created per instance from the constructor
        // arguments. The messenger hub is handed on still wrapped in Lazy.
        MusicContentExecutor = new ProductPlayQueueContentExecutor(appServices, appManagers, appConfiguration, featureFlagManager, tinyMessengerHub);
        EnvironmentHelper = new ProductAndAppEnvironmentHelper(appManagers, appConfiguration);
    }

    protected IAppManagers AppManagers { get; }
    protected IAppServices AppServices { get; }
    protected IFeatureFlagManager FeatureFlagManager { get; }
    protected ProductAndAppEnvironmentHelper EnvironmentHelper { get; }

    protected ProductPlayQueueContentExecutor MusicContentExecutor { get; }

    /// <summary>
    /// Read from the product manager on each access, so each CanPlayContentAsync call sees the
    /// product selected at that moment.
    /// </summary>
    protected IProduct SelectedProduct => AppManagers.ProductManager.SelectedProduct;

    /// <summary>
    /// Plays the list starting at index, optionally shuffled or sorted. When CanPlayContentAsync
    /// fails it simply returns, because that method has already shown its own notification.
    /// </summary>
    public async Task PlayTracksNowAsync(IEnumerable<AppTrack> playlistTracks, string listOfTracksId, ContainerTypeEnum containerType, bool shuffle = false , int index = 0 , MediaSortingOptionsEnum sortingOption = MediaSortingOptionsEnum.Default)
    {

        if (await CanPlayContentAsync() is false)
        {
            return;
        }

        bool playResult = await MusicContentExecutor.PlayTracksNowAsync(playlistTracks, listOfTracksId, containerType, MusicProviderType, shuffle, index , sortingOption);

        ShowFailedToPlayNotificaitonIfFailed(playResult);
    }

    public async Task PlayTracksNextAsync(IEnumerable<AppTrack> playlistTracks, string listOfTracksId, ContainerTypeEnum containerType)
    {
        if (await CanPlayContentAsync() is false)
        {
            return;
        }

        bool playResult = await MusicContentExecutor.PlayTracksNextAsync(playlistTracks, listOfTracksId, containerType, MusicProviderType);
        ShowFailedToPlayNotificaitonIfFailed(playResult);
        ShowSuccessNotification();
    }

    public async Task PlayTracksFromSelectionAsync(IEnumerable<AppTrack> playlistTracks, string listOfTracksId, ContainerTypeEnum containerType, int index)
    {
        if (await CanPlayContentAsync() is false)
        {
            return;
        }

        bool playResult = await MusicContentExecutor.PlayTracksFromSelectionAsync(playlistTracks, listOfTracksId, containerType, MusicProviderType, index);

        ShowFailedToPlayNotificaitonIfFailed(playResult);
    }

    public async Task PlayTrackNextAsync(AppTrack track)
    {
        // The availability check runs first and is synchronous. Because of the short-circuit, an
        // unavailable track is rejected with the not-available notice without awaiting the product
        // and environment check.
        if (CanPlaySingleTrack(track) is false || await CanPlayContentAsync() is false)
        {
            return;
        }
        
        bool playResult = await MusicContentExecutor.PlayTrackNextAsync(track, MusicProviderType);
        ShowFailedToPlayNotificaitonIfFailed(playResult);
        ShowSuccessNotification();
    }

    public async Task PlayTrackNowAsync(AppTrack track)
    {
        if (CanPlaySingleTrack(track) is false || await CanPlayContentAsync() is false)
        {
            return;
        }
        
        bool playResult = await MusicContentExecutor.PlayTrackAsync(track, MusicProviderType);

        ShowFailedToPlayNotificaitonIfFailed(playResult);
    }

    public async Task PlayTrackLastAsync(AppTrack track)
    {
        if (CanPlaySingleTrack(track) is false || await CanPlayContentAsync() is false)
        {
            return;
        }

        bool playResult = await MusicContentExecutor.PlayTrackLastAsync(track, MusicProviderType);
        ShowFailedToPlayNotificaitonIfFailed(playResult);
        ShowSuccessNotification();
    }
    
    /// <summary>
    /// No product or environment check is made before forwarding DLNA content. Only a false result
    /// from the queue executor produces a notice.
    /// </summary>
    public async Task PlayDlnaTrackAsync(ITrack track, ContentPlaybackActionTypeEnum contentPlaybackActionTypeEnum, bool shuffle = false)
    {
        bool playResult = await MusicContentExecutor.PlayDlnaTrackAsync(track, contentPlaybackActionTypeEnum, shuffle);
        ShowFailedToPlayNotificaitonIfFailed(playResult);
    }
    
    /// <summary>
    /// The list and start index are passed through unchanged. Like the single DLNA call, this skips
    /// CanPlayContentAsync.
    /// </summary>
    public async Task PlayDlnaTracksAsync(List<ITrack> tracks, int index , ContentPlaybackActionTypeEnum contentPlaybackActionTypeEnum, bool shuffle = false)
    {
        bool playResult = await MusicContentExecutor.PlayDlnaTracksAsync(tracks, index , contentPlaybackActionTypeEnum, shuffle);
        ShowFailedToPlayNotificaitonIfFailed(playResult);
    }

    /// <summary>
    /// Unlike the single-track PlayTrackLastAsync, this list variant shows no success notification.
    /// </summary>
    public async Task PlayTracksLastAsync(IEnumerable<AppTrack> tracks, string listOfTracksId, ContainerTypeEnum containerType)
    {
        if (await CanPlayContentAsync() is false)
        {
            return;
        }
        
        bool playResult = await MusicContentExecutor.PlayTracksLastAsync(tracks, listOfTracksId, containerType, MusicProviderType);
        ShowFailedToPlayNotificaitonIfFailed(playResult);
    }

    /// <summary>
    /// Radio, like DLNA, is forwarded without the product and environment checks.
    /// </summary>
    public async Task PlayRadioNowAsync(AppRadio radio)
    {
        bool playResult = await MusicContentExecutor.PlayRadioAsync(radio);
        ShowFailedToPlayNotificaitonIfFailed(playResult);
    }

    /// <summary>
    /// Returns false and shows a notification in each failing case, so callers only need to return.
    /// The null product check comes first, so the environment comparison is awaited only when a
    /// product is selected. Subclasses may override this to change the conditions.
    /// </summary>
    protected virtual async Task<bool> CanPlayContentAsync()
    {
        if (SelectedProduct is null)
        {
            ShowProductNotReachableNotification();
            return false;
        }

        ProductAndAppEnvironmentMatchResult productAndAppEnvironmentMatchResult = await EnvironmentHelper.GetProductAndAppEnvironmentMatchAsync();
        if (productAndAppEnvironmentMatchResult.AreEnvironmentsMatching is false)
        {
            ShowProductAndAppEnvironmentMismatch(productAndAppEnvironmentMatchResult);
            return false;
        }

        return true;
    }
    
    protected void ShowProductNotReachableNotification()
    {
        var notification = new NotificationMessage(message: FeatureResources.ProductNotReachable, type: NotificationType.Error);
        AppServices.Notification.ShowNotification(notification);
    }

    /// <summary>
    /// Logs the selected product id, which may be null through the null-conditional access. It then
    /// shows an error built by formatting the provider value into the resource string.
    /// </summary>
    protected void ShowNotificationCannotPlayOnSelectedProduct(MusicProviderTypesEnum musicProviderTypesEnum)
    {
        _logger.Info($"{FeatureResources.TidalNotificationCannotPlayOnSelectedProduct} {AppManagers.ProductManager.SelectedProduct?.ProductInfo?.Id}");
        var notification = new NotificationMessage(FeatureResources.NotificationCannotPlayOnSelectedProduct.SafeFormat(musicProviderTypesEnum), NotificationType.Error);
        AppServices.Notification.ShowNotification(notification);
    }

    /// <summary>
    /// Shows the not-available error only for false. A true result produces no notice.
    /// </summary>
    protected void ShowFailedToPlayNotificaitonIfFailed(bool playResult)
    {
        if (playResult is false)
        {
            AppServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.NotAvailableTrack, NotificationType.Error));
        }
    }

    /// <summary>
    /// Passes false to the failure helper, so an unavailable track shows the same message as a
    /// failed play.
    /// </summary>
    protected bool CanPlaySingleTrack(AppTrack track)
    {
        if (track.IsAvailable is false)
        {
            ShowFailedToPlayNotificaitonIfFailed(false);
            return false;
        }

        return true;
    }

    private void ShowSuccessNotification()
    {
        AppServices.Notification.ShowNotification(new NotificationMessage(message: FeatureResources.NotificationPlayQueueAdded, type: NotificationType.Success));
    }

    private void ShowProductAndAppEnvironmentMismatch(ProductAndAppEnvironmentMatchResult result)
    {
        // The message is marked DoNotTranslate and carries both environment values in the form
        // (App=…, Product=…).
        AppServices.Notification.ShowNotification(new NotificationMessage(message: ($"Couldnt play content - product and app environment mismatch" + $" (App={result.CurrentAppEnvironment}, Product={result.SelectedProductEnvironment})").DoNotTranslate(), type: NotificationType.Error));
    }
}
