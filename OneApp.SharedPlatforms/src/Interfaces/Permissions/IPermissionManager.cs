/*
 * Central permission facade that requests or queries a permission by type, shows information when
 * a permission is denied, and forwards Android permission results. It raises events when Bluetooth
 * permissions change (Android only) or when location permissions change, and it exposes status
 * checks for location and, on iOS only, local media.
 */
using OneApp.SharedPlatforms.Managers.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using System;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Permissions;

public interface IPermissionManager
{
    event EventHandler AndroidOnly_BluetoothPermissionsChanged;
    event EventHandler LocationPermissionChanged;
    PermissionInfoStorage PermissionInfoStorage { get; }

    Task<PermissionState> TryRequestPermissionIfNeededAsync(PermissionTypesEnum permissionType);
    Task<PermissionState> GetPermissionStateAsync(PermissionTypesEnum permissionType);
    Task ExplicitDisplayInfoForDeniedPermissionAsync(PermissionState permissionState);
    void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult);
    AppPermissionStatus GetLocationPermissionStatus();
    AppPermissionStatus IOSOnly_GetLocalMediaPermissionStatus();
}
