namespace OneApp.SharedPlatforms.Models.Permissions;

public enum PermissionTypesEnum
{
    /// <summary>
    /// UnsupportedPermission is 0, so a default value means unsupported.
    /// </summary>
    UnsupportedPermission,
    Location,
    BLE,
    PushNotification,
    LocalNetwork_iOS_Only,
    LocalMusic_iOS_Only,
    DeviceActivity
}
