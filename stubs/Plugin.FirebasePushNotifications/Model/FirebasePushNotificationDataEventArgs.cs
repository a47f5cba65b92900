// Stand-in for Plugin.FirebasePushNotifications (not served): a push message and its data.
namespace Plugin.FirebasePushNotifications.Model;

public class FirebasePushNotificationDataEventArgs : EventArgs
{
    public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data)
    {
        Data = data;
    }

    public IDictionary<string, object> Data { get; }
}
