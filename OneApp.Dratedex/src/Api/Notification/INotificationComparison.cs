/*
 * Declares a single similarity check between two objects implementing this interface.
 */
namespace OneApp.Dratedex.Api.Notification;

public interface INotificationComparison
{
    bool IsSimilarTo(INotificationComparison comparison);
}
