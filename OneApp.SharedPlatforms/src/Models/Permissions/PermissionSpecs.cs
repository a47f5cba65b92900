using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.SharedPlatforms.Models.Permissions;

/// <summary>
/// This class contains the information about how the OS handles a particular permission.
/// </summary>
/// 
public class PermissionSpecs
{
    /// <summary>
    /// isRequestedByTheSystemWhenUsed fills IsRequestedByTheSystemOnStart and defaults to false.
    /// Callers use named arguments, so argument order does not matter.
    /// </summary>
    private PermissionSpecs(PermissionTypesEnum permissionType, bool doesPlatformNeedPermission, bool isRequestedByTheSystemWhenUsed = false)
    {
        PermissionType = permissionType;
        IsRequestedByTheSystemOnStart = isRequestedByTheSystemWhenUsed;
        DoesPlatformNeedPermission = doesPlatformNeedPermission;
    }

    /// <summary>
    /// The <see cref="PermissionTypesEnum"/> that this <see cref="PermissionSpecs"/> describes.
    /// </summary>
    public PermissionTypesEnum PermissionType { get; }

    /// <summary>
    /// True if the platform/OS asks for this permission the first time it needs it.
    /// </summary>
    public bool IsRequestedByTheSystemOnStart { get; }

    /// <summary>
    /// True if this permission is needed on the platform / OS version that the app detects.
    /// </summary>
    public bool DoesPlatformNeedPermission { get; }

    /// <summary>
    /// Returns the <see cref="PermissionSpecs"/> for a particular permission.
    /// </summary>
    /// <param name="permissionType"></param>
    /// <returns></returns>
    public static PermissionSpecs GetPermissionSpecs(PermissionTypesEnum permissionType, CoreDeviceInformation deviceInformation)
    {
        // Every platform other than Android, including unknown ones, gets the iOS rules.
        if (deviceInformation.PlatformType != PlatformType.Android)
        {
            return GetIOSPermissionSpecs(permissionType);
        }
        return GetAndroidPermissionSpecs(permissionType, deviceInformation);
    }

    /// <summary>
    /// Every listed iOS permission is needed, but only BLE and local network are prompted by the
    /// system itself. Unlisted types are reported as not needed.
    /// </summary>
    private static PermissionSpecs GetIOSPermissionSpecs(PermissionTypesEnum permissionType)
    {
        switch (permissionType)
        {
            case PermissionTypesEnum.BLE:
                // iOS uses the Bleutooth Emitter to ask for Bluetooth permission, and it's also asked before scanning
                // for the first time.
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: true, doesPlatformNeedPermission: true);
            case PermissionTypesEnum.Location:
                // iOS 14.5 changed the Location functionality, and we're not considering this behavior for this app.
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: false, doesPlatformNeedPermission: true);
            case PermissionTypesEnum.PushNotification:
                // iOS will ask for the push notification permission on the IOSService Startup registration, and from
                // then on refuse subsequent calls for the same permission.
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: false, doesPlatformNeedPermission: true);
            case PermissionTypesEnum.LocalMusic_iOS_Only:
                // The feature that uses this permission is not in place yet, but it should behave just like any other.
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: false, doesPlatformNeedPermission: true);
            case PermissionTypesEnum.LocalNetwork_iOS_Only:
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: true, doesPlatformNeedPermission: true);
            default:
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: false, doesPlatformNeedPermission: false);
        }
    }

    /// <summary>
    /// No Android permission is prompted by the system, so the app has to request each one itself.
    /// </summary>
    private static PermissionSpecs GetAndroidPermissionSpecs(PermissionTypesEnum permissionType, CoreDeviceInformation deviceInformation)
    {
        switch (permissionType)
        {
            case PermissionTypesEnum.BLE:
            case PermissionTypesEnum.Location:
                // Android supports the Location as an alternative for scanning, but Bluetooth is the preferred method.
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: false, doesPlatformNeedPermission: true);
            case PermissionTypesEnum.PushNotification:
                { 
                    // Needed only from Android 13: DeviceVersion 12.1 gives false, 13.0 gives
                    // true.
                    bool doesPlatformNeedPermission = deviceInformation.DeviceVersion >= new Version(13, 0);
                    return new PermissionSpecs(permissionType, doesPlatformNeedPermission, isRequestedByTheSystemWhenUsed: false);
                }
            // Permission types not listed here are reported as not needed on Android.
            default:
                return new PermissionSpecs(permissionType, isRequestedByTheSystemWhenUsed: false, doesPlatformNeedPermission: false);
        }
    }
}
