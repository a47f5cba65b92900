using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Notification;

namespace OneApp.Core.Interfaces.Managers.InAppNotificationManager
{
    /// <summary>
    /// Contract for posting and withdrawing OS-level local notifications; implementations hold OS
    /// resources and are released through Dispose.
    /// </summary>
    public interface ILocalNotificationManager : IDisposable
    {
        /// <summary>
        /// Creates a local notification in the OS
        /// </summary>
        /// <param name="config">Object containing all the necessary options</param>
        /// <returns>String with the unique id of the created local notification</returns>
        public Task<string> CreateLocalNotificationAsync(LocalNotificationConfig config);

        /// <summary>
        /// Cancels a notification identified by id
        /// </summary>
        /// <param name="id">notification id</param>
        public void CancelNotification(string id);

        /// <summary>
        /// Cancels notifications based on the notification type
        /// </summary>
        public void CancelNotificationOfType(LocalNotificationTypeEnum notificationTypeEnum);
    }

    /// <summary>
    /// Type tags let a whole category of notifications be cancelled together without tracking each
    /// returned id.
    /// </summary>
    public enum LocalNotificationTypeEnum
    {
        Default = 0,
        /// <summary>
        /// Explicit values pin the numbers, so reordering members does not change what an existing
        /// tag means.
        /// </summary>
        BackgroundUpdateSuccessNotification = 1,
        SoftwareUpdate = 2,
        SoftwareUpdateInstall = 3
    }
}
