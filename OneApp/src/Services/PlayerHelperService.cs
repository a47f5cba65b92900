/*
 * Guards playback requests. Before an item is played it checks that a selected product is
 * reachable and supports the requested service, that a track is readable, and that a batch fits
 * the play-queue limit. Each failed check shows an info notification through the injected
 * notification manager and returns false, so callers only need to test the result.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Strings;

namespace OneApp.Services;

public class PlayerHelperService : IPlayerHelperService
{
    /// <summary>
    /// Upper bound on items handed to the play queue in one insertion; also the number shown in the
    /// limit notification.
    /// </summary>
    private const int MaxItemsInsertToPlayQueue = 300;
    private readonly INotificationManager _notificationManager;

    public PlayerHelperService(INotificationManager notificationManager)
    {
        _notificationManager = notificationManager;
    }

    /// <summary>
    /// Checks run in order and stop at the first failure, so only one notification appears: no
    /// selected product, then an unreachable product, then the service-specific capability.
    /// </summary>
    public bool HasEligiblePreconditions(PlayerServiceTypesEnum service, IProductManager productManager)
    {
        var product = productManager.SelectedProduct;
        if (product is null)
        {
            _notificationManager.ShowNotification(
                new NotificationMessage(FeatureResources.NoProductsSelected, NotificationType.Info));
            return false;
        }

        if (!product.IsReachable)
        {
            _notificationManager.ShowNotification(
                new NotificationMessage(FeatureResources.ProductNotReachable, NotificationType.Info));
            return false;
        }

        // Deezer and TuneIn are compared with == false, so a product whose FeatureCapabilities is
        // null passes them; services not listed here pass as well.
        var message = service switch
        {
            PlayerServiceTypesEnum.DeezerRecommendation when product.FeatureCapabilities?.SupportsDeezer == false =>
                new NotificationMessage(FeatureResources.NoSupportContent, NotificationType.Info),
            PlayerServiceTypesEnum.RadioStation when product.FeatureCapabilities?.SupportsTuneIn == false =>
                new NotificationMessage(FeatureResources.NotSupportedAction, NotificationType.Info),
            PlayerServiceTypesEnum.TidalTrack when !TidalCompatibilityDeterminator.IsProductTidalCompatible(product) =>
                new NotificationMessage(FeatureResources.NotSupportedAction, NotificationType.Info),
            _ => null
        };

        if (message != null)
        {
            _notificationManager.ShowNotification(message);
            return false;
        }

        return true;
    }

    public bool IsTrackAvailable(AppTrack trackViewModel)
    {
        if (!trackViewModel.Readable)
        {
            _notificationManager.ShowNotification(
                new NotificationMessage(FeatureResources.NotAvailableTrack, NotificationType.Info));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Null input yields an empty list. A list of 350 shows the limit notification and returns its
    /// first 300 items; 300 or fewer come back as a copy with no notification.
    /// </summary>
    public List<T> CheckTrackViewModelsLimit<T>(List<T> list)
    {
        if (list?.Count > MaxItemsInsertToPlayQueue)
        {
            ShowPlayQueueInsertionLimit();
        }

        var newList = list?.Take(MaxItemsInsertToPlayQueue).ToList();
        newList ??= [];

        return newList;
    }

    private void ShowPlayQueueInsertionLimit()
    {
        _notificationManager.ShowNotification(
            new NotificationMessage(
                FeatureResources.NotificationPlayQueueLimit.SafeFormat(MaxItemsInsertToPlayQueue),
                NotificationType.Info,
                cooldownDuration: CooldownDuration.Short));
    }
}
