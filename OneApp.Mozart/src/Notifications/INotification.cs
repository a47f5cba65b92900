/*
 * Raise hands a notification to a raiser, and the generic form adds class-typed event data.
 */
namespace OneApp.Mozart.Notifications;

internal interface INotification
{
    void Raise(IMozartNotificationEventRaiser raiser);
}

internal interface INotification<out T> : INotification where T : class
{
    T EventData { get;}
}
