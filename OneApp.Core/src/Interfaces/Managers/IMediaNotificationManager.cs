/*
 * Declares one synchronous call that shows a notification about a missing Deezer subscription.
 */
using OneApp.Core.Interfaces.Playback;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IMediaNotificationManager
    {
        void ShowDeezerNoSubscriptionNotification();
    }
}
