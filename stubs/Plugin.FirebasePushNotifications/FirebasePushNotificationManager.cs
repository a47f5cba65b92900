// Stand-in for Plugin.FirebasePushNotifications (not served): the push service, with the phone (the host) in
// Firebase's place: a registration gets the token Firebase gave the install (DeviceToken, set by the phone),
// and each message the phone hands over (Deliver) is raised as NotificationReceived with its data.
using Plugin.FirebasePushNotifications.Model;

namespace Plugin.FirebasePushNotifications;

public class FirebasePushNotificationManager : IFirebasePushNotification
{
    /// <summary>The phone's side: the install's push token.</summary>
    public static string DeviceToken { get; set; }

    /// <summary>The phone's side: raised when the app has registered (messages can reach it).</summary>
    public static event Action Registered;

    private static event Action<IDictionary<string, object>> Delivered;

    /// <summary>The phone's side: a message arrives with its data.</summary>
    public static void Deliver(IDictionary<string, object> data) => Delivered?.Invoke(data);

    public event EventHandler<FirebasePushNotificationTokenEventArgs> TokenRefreshed;

    public event EventHandler<FirebasePushNotificationDataEventArgs> NotificationReceived;

    public event EventHandler<FirebasePushNotificationActionEventArgs> NotificationAction;

    public string Token { get; private set; }

    public Task RegisterForPushNotificationsAsync()
    {
        Token = DeviceToken;
        Delivered -= Receive;
        Delivered += Receive;
        Registered?.Invoke();
        return Task.CompletedTask;
    }

    private void Receive(IDictionary<string, object> data) => NotificationReceived?.Invoke(this, new FirebasePushNotificationDataEventArgs(data));
}
