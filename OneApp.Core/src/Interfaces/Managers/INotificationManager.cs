/*
 * Declares in-app notifications (showing and hiding messages, with NotificationSet exposing the
 * current one) and a personalised feed. Feed items are fetched, then marked read, acted on,
 * dismissed or deleted by item id.
 */
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models;
using OneApp.Core.Models.Notification;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface INotificationManager
    {
        /// <summary>
        /// Synchronous, unlike ShowInteractiveNotificationAsync, which returns a Task that callers
        /// can await.
        /// </summary>
        void ShowNotification(NotificationMessage message);
        Task ShowInteractiveNotificationAsync(NotificationMessage message);
        /// <summary>
        /// Returns a bool.
        /// </summary>
        bool HideNotification();
        /// <summary>
        /// The notification shown last, until it is hidden; null when none is set.
        /// </summary>
        NotificationEventArgs<NotificationMessage> NotificationSet { get; }
        /// <summary>
        /// skipRead is passed with every fetch. Each feed-item call after it returns a bool.
        /// </summary>
        Task<List<PersonalizedFeed>> GetFeedAsync(bool skipRead);
        Task<bool> ReadFeedAsync(string feedItemId);
        Task<bool> ActedOnFeedItemAsync(string feedItemId);
        Task<bool> DismissedFeedItemAsync(string feedItemId);
        Task<bool> DeleteFeedAsync(string feedItemId);
    }
}
