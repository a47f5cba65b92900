// Stand-in for Plugin.MediaManager (not served): a plain media notification with nothing to draw
// on; it keeps its settings and what it last showed.
using MediaManager.Library;

namespace MediaManager.Notifications;

internal sealed class NotificationManager : INotificationManager
{
    private readonly Func<IMediaItem> _currentItem;

    public NotificationManager(Func<IMediaItem> currentItem)
    {
        _currentItem = currentItem;
    }

    public bool Enabled { get; set; }

    public bool ShowPlayPauseControls { get; set; }

    /// <summary>The item the notification shows; null while it is disabled.</summary>
    public IMediaItem ShownItem { get; private set; }

    public void UpdateNotification()
    {
        ShownItem = Enabled ? _currentItem() : null;
    }
}
