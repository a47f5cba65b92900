// Stand-in for Plugin.FirebasePushNotifications (not served): the user tapped a push message.
namespace Plugin.FirebasePushNotifications.Model;

public class FirebasePushNotificationActionEventArgs : FirebasePushNotificationDataEventArgs
{
    public FirebasePushNotificationActionEventArgs(IDictionary<string, object> data) : base(data)
    {
    }
}
