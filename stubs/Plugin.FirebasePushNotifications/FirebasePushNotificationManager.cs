// Stand-in for Plugin.FirebasePushNotifications (not served): a plain push service. Firebase
// can't be reached from here, so a registration gets no token and no message ever arrives.
using Plugin.FirebasePushNotifications.Model;

namespace Plugin.FirebasePushNotifications;

public class FirebasePushNotificationManager : IFirebasePushNotification
{
    public event EventHandler<FirebasePushNotificationTokenEventArgs> TokenRefreshed;

    public event EventHandler<FirebasePushNotificationDataEventArgs> NotificationReceived;

    public event EventHandler<FirebasePushNotificationActionEventArgs> NotificationAction;

    public string Token { get; private set; }

    public Task RegisterForPushNotificationsAsync()
    {
        return Task.CompletedTask;
    }
}
