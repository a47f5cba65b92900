/*
 * Keeps whether push marketing permissions were shown, and reads or sets the push marketing opt-in
 * asynchronously.
 */
namespace OneApp.Application.Interfaces.Managers;

public interface IMarketingPermissionsManager
{
    public bool HasSeenPushMarketingPermissions { get; set; }

    public Task<bool> IsPushMarketingEnabledAsync();

    public Task SetPushNotificationMarketingPermissionAsync(bool isEnabled);
}
