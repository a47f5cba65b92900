/*
 * Names the permission kinds the app handles, and the later entries are aliases that reuse earlier
 * values.
 */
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
    DeviceActivity,
    /// <summary>
    /// Aliases equal their target, so Bluetooth == BLE, and ToString may print either name.
    /// </summary>
    Bluetooth = BLE,
    BluetoothLowEnergy = BLE,
    LocationWhenInUse = Location,
    PushNotifications = PushNotification,
    Notification = PushNotification,
    LocalNetwork = LocalNetwork_iOS_Only,
    LocalMedia = LocalMusic_iOS_Only,
    LocalMusic = LocalMusic_iOS_Only
}
