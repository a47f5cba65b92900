// Stand-in for Plugin.FirebasePushNotifications (not served): the push service the app registers with.
using Plugin.FirebasePushNotifications.Model;

namespace Plugin.FirebasePushNotifications;

public interface IFirebasePushNotification
{
    event EventHandler<FirebasePushNotificationTokenEventArgs> TokenRefreshed;

    event EventHandler<FirebasePushNotificationDataEventArgs> NotificationReceived;

    event EventHandler<FirebasePushNotificationActionEventArgs> NotificationAction;

    /// <summary>The device's push token; null until a registration got one.</summary>
    string Token { get; }

    Task RegisterForPushNotificationsAsync();
}
