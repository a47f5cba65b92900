// Stand-in for Plugin.MediaManager (not served): the media notification of the phone.
namespace MediaManager.Notifications;

public interface INotificationManager
{
    bool Enabled { get; set; }

    bool ShowPlayPauseControls { get; set; }

    void UpdateNotification();
}
