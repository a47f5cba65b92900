namespace OneApp.Application.Interfaces.Uwb;

/// <summary>
/// Permission state is three-valued, so a null result must not be treated the same as a refusal.
/// </summary>
public interface IUltraWideBandPermissionManager
{
    /// <summary>
    /// Gets whether the UWB on this device has the required permissions.
    /// <see langword="true"/> indicates the permissions were granted<br/>
    /// <see langword="false"/> indicates the permissions were denied<br/>
    /// <see langword="null"/> indicates the permissions have not were not requested yet
    /// </summary>
    Task<bool?> HasPermissionsAsync();

    /// <summary>
    /// Trigger the permission request and await the user's response
    /// </summary>
    /// <returns><see langword="true"/> when the permission is granted. Otherwise, <see langword="false"/></returns>
    Task<bool> RequestPermissionsAsync();
}
