/*
 * Push notification permission manager that is disposable, has an explicit Initialize step,
 * fetches its authorization status asynchronously and receives Android request results.
 */
using OneApp.SharedPlatforms.Models.Permissions;
using System;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;

public interface IPushNotificationPermissionManager : IDisposable, ISpecificPermissionManager
{
    void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult);
    Task<AppPermissionStatus> GetPermissionBeenAuthorizedAsync();
    void Initialize();
}
