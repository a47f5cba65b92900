namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// A stored music track (Deezer, DLNA, ...) is now playing.
/// </summary>
public class NowPlayingStoredMusicNotification : TypedNotification<NowPlayingStoredMusicNotificationData>
{
    public NowPlayingStoredMusicNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnNowPlayingStoredMusic(this);
    }
}
