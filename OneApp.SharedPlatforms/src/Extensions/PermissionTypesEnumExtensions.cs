using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Strings;

namespace OneApp.SharedPlatforms.Extensions;

/// <summary>
/// The title a permission is shown under in the app's permission lists; a permission with no
/// title of its own gives an empty string.
/// </summary>
public static class PermissionTypesEnumExtensions
{
    public static string Title(this PermissionTypesEnum permissionType)
        => permissionType switch
        {
            PermissionTypesEnum.Location => FeatureResources.PageTitlePermissionRequestLocationNeeded,
            PermissionTypesEnum.BLE => FeatureResources.BluetoothPermissionTitle,
            PermissionTypesEnum.PushNotification => FeatureResources.PageTitlePermissionRequestPushNotification,
            PermissionTypesEnum.LocalMusic_iOS_Only => FeatureResources.PageTitlePermissionRequestLocalMusic,
            _ => string.Empty
        };
}
