namespace OneApp.Core.Models.Messaging
{
    /// <summary>
    /// General is 0, the default when no type is set.
    /// </summary>
    public enum NotificationType
    {
        General, Important, Success, Alert, Deezer, Location
    }
}
