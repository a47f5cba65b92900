/*
 * Posts and cancels local Android notifications. CreateLocalNotificationAsync skips a type that is
 * already tracked, ensures notification permission (asking if needed), and fetches the system
 * NotificationManager on first use. It then builds a notification whose tap reopens MainActivity
 * with the config's extras and whose buttons broadcast to NotificationActionReceiver. Ids come
 * from an in-memory counter, and SharedNotificationHelper records each posted id with its type so
 * CancelNotificationOfType can find it. Failures return "-1" instead of throwing. Dispose cancels
 * everything and drops the manager, which is fetched again on the next post.
 */
using AndroidX.Core.App;
using global::Android.App;
using global::Android.Content;
using OneApp.Core.Interfaces.Managers.InAppNotificationManager;
using OneApp.Core.Models.Notification;
using OneApp.Helpers.LocalNotifications;
using OneApp.Logging;
using OneApp.Platforms.Utilities.LocalNotifications;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Platforms.Android.Managers.Notifications;

public class AndroidLocalNotificationManager : ILocalNotificationManager
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("AndroidLocalNotificationManager");

    private readonly SharedNotificationHelper _localNotificationHelper = new();
    private readonly IPermissionManager _permissionManager;
    private NotificationManager? _notificationManager;
    /// <summary>
    /// Counter for notification ids; it starts at 0 for each instance and is not persisted.
    /// </summary>
    private int _notificationId;

    public AndroidLocalNotificationManager(IPermissionManager pushNotificationPermissionManager)
    {
        _permissionManager = pushNotificationPermissionManager;
        _notificationId = 0;
    }

    /// <summary>
    /// Reads the current state first and shows the system prompt only when permission is not
    /// already granted. It returns false if the permission is still not granted after the request.
    /// </summary>
    public async Task<bool> CheckPermissionAsync()
    {
        var permissionDTO = await _permissionManager.GetPermissionStateAsync(PermissionTypesEnum.PushNotification);

        if (!permissionDTO.PermissionStatus.IsGranted)
        {
            permissionDTO = await _permissionManager.TryRequestPermissionIfNeededAsync(PermissionTypesEnum.PushNotification);
            if (!permissionDTO.PermissionStatus.IsGranted)
            {
                _logger.Info("Notification permission denied");
                return false;
            }
        }

        _logger.Info("Notification permission granted");
        return true;
    }

    public async Task<string> CreateLocalNotificationAsync(LocalNotificationConfig config)
    {
        // Only one notification per type is allowed: if the helper already tracks this type,
        // nothing is posted and "-1" is returned.
        if (_localNotificationHelper.HasNotificationOfType(config.NotificationTypeEnum))
            return "-1";

        var context = Platform.AppContext;

        // Check permission
        var hasPermission = await CheckPermissionAsync();
        if (!hasPermission)
        {
            _logger.Info("Permission check failed");
            return "-1";
        }

        // Ensure NotificationManager is initialized
        _notificationManager ??= context.GetSystemService(Context.NotificationService) as NotificationManager;

        if (_notificationManager == null)
        {
            _logger.Info("Failed to get NotificationManager");
            return "-1";
        }

        // Every notification uses this one fixed channel.
        var channelId = "B&O";

        // This runs on every post; re-creating a channel with an existing id updates it rather
        // than adding a second one.
        CreateNotificationChannel(_notificationManager, channelId);

        var intent = new Intent(context, typeof(MainActivity))
            .AddFlags(ActivityFlags.SingleTop);

        // Each config extra is copied onto the tap intent so MainActivity receives it.
        foreach (var extra in config.Extras)
        {
            intent.PutExtra(extra.Key, extra.Value);
        }

        // The request code is the id this notification will get, so each notification has its own
        // PendingIntent and keeps its own extras.
        var pendingIntent = PendingIntent.GetActivity(
            context,
            _notificationId,
            intent,
            PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);

        var notificationBuilder = new Notification.Builder(context, channelId)
            .SetContentTitle(config.Title)
            .SetContentText(config.Message)
            .SetSmallIcon(config.ImageType.ToResourceId())
            .SetAutoCancel(true)
            .SetContentIntent(pendingIntent)
            .SetOnlyAlertOnce(false);

        // BigTextStyle lets a long message expand beyond the single collapsed line.
        if (!string.IsNullOrEmpty(config.Message))
        {
            notificationBuilder.SetStyle(
                new Notification.BigTextStyle().BigText(config.Message));
        }

        // Handle actions
        if (config.Actions.Any())
        {
            // Each button's broadcast carries its Identifier under the "action" extra.
            foreach (var action in config.Actions)
            {
                var actionIntent = new Intent(context, typeof(NotificationActionReceiver));
                actionIntent.PutExtra("action", action.Identifier);

                var actionPendingIntent = PendingIntent.GetBroadcast(
                    context,
                    new Random().Next(),
                    actionIntent,
                    PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);

                var actionBuilder = new Notification.Action.Builder(
                    action.IconResourceId,
                    action.Title,
                    actionPendingIntent).Build();

                notificationBuilder.AddAction(actionBuilder);
            }
        }

        // The post-increment gives the first notification id 0 and leaves the counter at 1. An id
        // is consumed even if Build or Notify then throws.
        var notificationId = _notificationId++;

        try
        {
            var notification = notificationBuilder.Build();
            _notificationManager.Notify(notificationId, notification);
            _logger.Info($"Notification posted with ID: {notificationId}");
            _logger.Info($"  Title: {config.Title}");
            _logger.Info($"  Message: {config.Message}");
            // The type is recorded only after Notify succeeds, so a failed post does not block
            // later notifications of that type.
            _localNotificationHelper.AddNotification(notificationId, config.NotificationTypeEnum);
            return notificationId.ToString();
        }
        catch (System.Exception ex)
        {
            _logger.Info($"Error showing notification: {ex.Message}");
            return "-1";
        }
    }

    public void CancelNotification(string id)
    {
        // Ids that are not integers are ignored. If the manager was never fetched, or was dropped
        // by Dispose, only the helper's record is removed.
        if (int.TryParse(id, out var notificationId))
        {
            _notificationManager?.Cancel(notificationId);
            _localNotificationHelper.RemoveNotification(notificationId);
        }
    }
    public void CancelNotificationOfType(LocalNotificationTypeEnum notificationTypeEnum)
    {
        // The id is looked up before its mapping is removed, because the removal would make it
        // unreachable.
        var notificationId = _localNotificationHelper.GetNotificationOfType(notificationTypeEnum);
        _localNotificationHelper.RemoveNotificationOfType(notificationTypeEnum);
        _notificationManager?.Cancel(notificationId);
    }

    public void Dispose()
    {
        _notificationManager?.CancelAll();
        _notificationManager = null;
    }

    private void CreateNotificationChannel(
        NotificationManager notificationManager,
        string channelId)
    {
        // High importance lets notifications make a sound and appear as heads-up banners.
        var channel = new NotificationChannel(
            channelId,
            "Contoso Notifications",
            NotificationImportance.High);
        channel.SetShowBadge(true);
        channel.EnableLights(true);
        channel.EnableVibration(true);

        notificationManager.CreateNotificationChannel(channel);
    }
}
