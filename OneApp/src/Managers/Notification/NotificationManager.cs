/*
 * Shows app notifications as snackbars and passes personalized-feed operations to the repository,
 * publishing an analytics message before each feed change. Notifications arrive either by direct
 * call or through a NotificationMessage subscription on the messenger hub. Messages with a
 * ClickAction go to the interactive path and the rest go to ShowNotification. Plain notifications
 * must pass a per-text cooldown check against a lock-guarded history of when each text was last
 * shown; interactive ones skip that check and are not recorded. Both paths store the message in
 * NotificationSet, which HideNotification clears.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Messaging;

namespace OneApp.Managers.Notification;

public class NotificationManager : INotificationManager
{
    private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NotificationManager));

    /// <summary>
    /// Maps message text to the time it was last shown as a plain notification; entries are
    /// overwritten but never removed.
    /// </summary>
    private readonly Dictionary<string, DateTime> _oldNotifications = new();
    private readonly Lock _notificationHistoryLock = new();

    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<ISnackbarManager> _snackbarManager;
    private AppSnackbarViewModel _interactiveNotification;

    public NotificationManager(Lazy<IRepository> repository, Lazy<ITinyMessengerHub> messengerHub, Lazy<ISnackbarManager> snackbarManager)
    {
        _repository = repository;
        _snackbarManager = snackbarManager;
        _messengerHub = messengerHub;

        // Reading MessengerHub here resolves the lazy hub at construction, while the repository
        // and snackbar manager are resolved on first use.
        MessengerHub.Subscribe<NotificationMessage>(HandleNotifications);
    }

    /// <summary>
    /// Holds the last message passed to either display path, or null after HideNotification.
    /// </summary>
    public NotificationEventArgs<NotificationMessage> NotificationSet { get; private set; }

    private IRepository Repository => _repository.Value;

    private ITinyMessengerHub MessengerHub => _messengerHub.Value;

    private ISnackbarManager SnackbarManager => _snackbarManager.Value;

    public void ShowNotification(NotificationMessage message)
    {
        if (!ShouldShowNotification(message))
        {
            return;
        }

        // The timestamp is recorded before display, so the cooldown counts from this call.
        SaveNotification(message);

        SnackbarManager.DismissCurrentlyShownSnackbar();
        // Any open snackbar is dismissed first so the new one replaces it. A Duration of 15000
        // gives 15 seconds; any other value, such as 5000, gives 3.
        var snackbarViewModel = new MelteFenSimpleAlertNotificationViewModel(message.Message)
        {
            DurationInSeconds = (int)message.Duration == 15000 ? 15 : 3,
            IsVisible = true
        };

        switch (message.Type)
        {
            case NotificationType.Error:
                snackbarViewModel.FeatureFontIcon = FontImageEnum.Warning;
                break;
            case NotificationType.Update:
                snackbarViewModel.FeatureFontIcon = FontImageEnum.Settings;
                break;
            default:
                snackbarViewModel.FeatureFontIcon = FontImageEnum.AppIcon;
                break;
        }

        NotificationSet = new NotificationEventArgs<NotificationMessage>(message);
        // The display task is not awaited, so this method does not wait for it.
        SnackbarManager.DisplaySnackbarAsync(snackbarViewModel);
    }

    public async Task ShowInteractiveNotificationAsync(NotificationMessage message)
    {
        // The view model is kept in a field and replaces any earlier interactive one; duration
        // maps the same way as in ShowNotification.
        _interactiveNotification = new AppSnackbarViewModel(message.Message, true)
        {
            DurationInSeconds = (int)message.Duration == 15000 ? 15 : 3,
            IsVisible = true
        };

        _interactiveNotification.PrimaryButtonViewModel.Text = message.ActionText;
        _interactiveNotification.PrimaryButtonViewModel.Command = new RelayCommand(() =>
        {
            SnackbarManager.DismissCurrentlyShownSnackbar();
            message.ClickAction.Invoke();
        });

        NotificationSet = new NotificationEventArgs<NotificationMessage>(message);
        await SnackbarManager.DisplaySnackbarAsync(_interactiveNotification);
    }

    public bool HideNotification()
    {
        SnackbarManager.DismissCurrentlyShownSnackbar();
        // Always returns true, whether or not a snackbar was showing.
        NotificationSet = null;

        return true;
    }

    public async Task<List<Core.Models.PersonalizedFeed>> GetFeedAsync(bool skipRead)
    {
        return await Repository.GetPersonalizedFeedAsync(skipRead);
    }

    public async Task<bool> ReadFeedAsync(string feedItemId)
    {
        MessengerHub.Publish(NotificationCenterAnalyticsMessage.ReadFeedItem(feedItemId));

        // The three flags differ per feed action: read passes (true, false, false), acted-on
        // (true, true, false) and dismissed (false, false, true).
        return await Repository.ChangePersonalizedFeedAsync(feedItemId, true, false, false);
    }

    public async Task<bool> ActedOnFeedItemAsync(string feedItemId)
    {
        MessengerHub.Publish(NotificationCenterAnalyticsMessage.ActedOnFeedItem(feedItemId));

        return await Repository.ChangePersonalizedFeedAsync(feedItemId, true, true, false);
    }

    public async Task<bool> DismissedFeedItemAsync(string feedItemId)
    {
        MessengerHub.Publish(NotificationCenterAnalyticsMessage.DismissFeedItem(feedItemId));

        return await Repository.ChangePersonalizedFeedAsync(feedItemId, false, false, true);
    }

    public async Task<bool> DeleteFeedAsync(string feedItemId)
    {
        MessengerHub.Publish(NotificationCenterAnalyticsMessage.DeleteFeedItem(feedItemId));

        return await Repository.RemovePersonalizedFeedAsync(feedItemId);
    }

    private bool ShouldShowNotification(NotificationMessage message)
    {
        if (message == null)
        {
            _logger.Warn("Notification message was null");
            return false;
        }

        // Disable skips the history lookup entirely; a text never shown before is also allowed.
        if (message.Cooldown == CooldownDuration.Disable)
        {
            return true;
        }

        using (_notificationHistoryLock.EnterScope())
        {
            // History is keyed by message text alone, so messages with the same text but different
            // types share one cooldown.
            if (_oldNotifications.TryGetValue(message.Message, out var timeStamp))
            {
                return IsCoolDownFinish(message, timeStamp);
            }
        }

        return true;
    }

    private bool IsCoolDownFinish(NotificationMessage message, DateTime timeStamp)
    {
        // Any Cooldown value not listed below keeps MaxValue, so once such a text is recorded the
        // comparison is never true and it is not shown again.
        var cooldownTimeSpan = TimeSpan.MaxValue;
        switch (message.Cooldown)
        {
            case CooldownDuration.Disable:
                return true;
            case CooldownDuration.ShortMessage:
                cooldownTimeSpan = TimeSpan.FromSeconds(3);
                break;
            case CooldownDuration.LongMessage:
                cooldownTimeSpan = TimeSpan.FromSeconds(10);
                break;
            case CooldownDuration.VeryLongMessage:
                cooldownTimeSpan = TimeSpan.FromSeconds(120);
                break;
        }

        // Example: ShortMessage last shown 2 seconds ago gives 2 s > 3 s, which is false, so it is
        // suppressed; at 4 seconds it shows.
        return DateTime.Now - timeStamp > cooldownTimeSpan;
    }

    private async void HandleNotifications(NotificationMessage message)
    {
        if (message.ClickAction != null)
        {
            await ShowInteractiveNotificationAsync(message);
        }
        else
        {
            ShowNotification(message);
        }
    }

    private void SaveNotification(NotificationMessage message)
    {
        using (_notificationHistoryLock.EnterScope())
        {
            // Re-showing a text refreshes its timestamp instead of adding a duplicate key, which
            // Add would reject.
            if (_oldNotifications.ContainsKey(message.Message))
            {
                _oldNotifications[message.Message] = DateTime.Now;
                return;
            }

            _oldNotifications.Add(message.Message, DateTime.Now);
        }
    }
}
