/*
 * Bluetooth permission manager that adds a status query and, on Android only, receives permission
 * request results and raises a change event.
 */
using OneApp.SharedPlatforms.Models.Permissions;
using System;

namespace OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;

public interface IBluetoothPermissionManager : ISpecificPermissionManager
{
    event EventHandler AndroidOnly_PermissionChanged;

    AppPermissionStatus GetBluetoothPermissionStatus();
    void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult);
}
