/*
 * Location permission manager that offers a status query, an update event and a hook for Android
 * permission request results.
 */
using OneApp.SharedPlatforms.Models.Permissions;
using System;

namespace OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;

public interface ILocationPermissionManager : ISpecificPermissionManager
{
    event EventHandler PermissionUpdated;

    AppPermissionStatus GetLocationPermissionStatus();
    void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult);
}
