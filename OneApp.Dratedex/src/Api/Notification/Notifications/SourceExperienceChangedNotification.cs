namespace OneApp.Dratedex.Api.Notification.Notifications;

/// <summary>
/// The primary experience (source and listeners) of the product changed.
/// </summary>
public class SourceExperienceChangedNotification : TypedNotification<SourceExperienceChangedNotificationData>
{
    public SourceExperienceChangedNotification(RawNotification raw, NotificationParser parser) : base(raw, parser)
    {
    }

    internal override void Notify(INotificationEventRaiser raiser)
    {
        raiser.OnSourceExperienceChanged(this);
    }
}
