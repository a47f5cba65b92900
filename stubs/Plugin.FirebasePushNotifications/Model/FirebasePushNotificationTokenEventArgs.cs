// Stand-in for Plugin.FirebasePushNotifications (not served): the device got a new push token.
namespace Plugin.FirebasePushNotifications.Model;

public class FirebasePushNotificationTokenEventArgs : EventArgs
{
    public FirebasePushNotificationTokenEventArgs(string token)
    {
        Token = token;
    }

    public string Token { get; }
}
