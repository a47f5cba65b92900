/*
 * Notification kinds: eleven distinct values, General at 0 through InAppMessage at 10, plus
 * aliases.
 */
namespace OneApp.Core.Models.Messaging
{
    public enum NotificationType
    {
        General, Important, Success, Alert, Deezer, Location,
        Warning, WarningPersistent, Information, Update, InAppMessage,
        /// <summary>
        /// Each alias is the same integer as its target, so Failed, Error and Alert compare equal,
        /// ToString may return any of those names, and parsing an alias gives the target.
        /// </summary>
        Normal = General, Neutral = General,
        Error = Alert, error = Alert, Alarm = Alert, Danger = Alert, Negative = Alert,
        Failure = Alert, Failed = Alert, FailureMessage = Alert, FailNotification = Alert,
        Confirmation = Success, ConfirmationNotification = Success, SuccessMessage = Success,
        Positive = Success, Valid = Success, Notice = Success,
        Info = Information, Informational = Information
    }
}
