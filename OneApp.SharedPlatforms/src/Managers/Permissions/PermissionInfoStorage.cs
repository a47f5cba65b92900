/*
 * Persists two one-way flags per permission type in the preference store: whether the permission
 * request was shown, and whether the user skipped it. Keys are built from the enum member name
 * plus a suffix. Each flag reads as false until saved and is only ever written as true, so no
 * method here clears it. The push-notification methods are the only public entry points, and
 * GetPersistentPushNotificationPermissionInfo returns both flags together.
 */
using OneApp.Core.Interfaces.Storage;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.SharedPlatforms.Managers.Permissions;

public class PermissionInfoStorage
{
    private readonly Lazy<IStorageService> _storageService;

    public PermissionInfoStorage(Lazy<IStorageService> storageService)
    {
        _storageService = storageService;
    }

    /// <summary>
    /// The storage service is resolved on first use, not when this class is constructed.
    /// </summary>
    private IStorageService StorageService => _storageService.Value;

    public void SaveHasShownPushNotificationPermissionRequestView()
    {
        SaveHasAskedForPermission(PermissionTypesEnum.PushNotification);
    }

    public void SaveSkippedPushNotification()
    {
        SaveHasSkippedPermission(PermissionTypesEnum.PushNotification);
    }

    public PersistentPermissionInfo GetPersistentPushNotificationPermissionInfo()
    {
        var hasRequested = LoadHasAskedForPermission(PermissionTypesEnum.PushNotification);
        var hasSkipped = LoadHasSkippedPermission(PermissionTypesEnum.PushNotification);
        return new PersistentPermissionInfo(hasRequested, hasSkipped);
    }

    private static string GetHasAskedForPermissionKey(PermissionTypesEnum permissionType)
    {
        // Interpolating the enum gives its member name, so PushNotification maps to
        // "PushNotificationAsked".
        return $"{permissionType}Asked";
    }

    private static string GetPermissionSkippedString(PermissionTypesEnum permissionType)
    {
        return $"{permissionType}Skipped";
    }

    private bool LoadHasSkippedPermission(PermissionTypesEnum permissionType)
    {
        // A missing key reads as false, so a fresh install reports that nothing was skipped.
        return StorageService.LoadPreference(GetPermissionSkippedString(permissionType), false);
    }

    private void SaveHasSkippedPermission(PermissionTypesEnum permissionType)
    {
        StorageService.SavePreference(GetPermissionSkippedString(permissionType), true);
    }

    private bool LoadHasAskedForPermission(PermissionTypesEnum permissionType)
    {
        return StorageService.LoadPreference(GetHasAskedForPermissionKey(permissionType), false);
    }

    private void SaveHasAskedForPermission(PermissionTypesEnum permissionType)
    {
        StorageService.SavePreference(GetHasAskedForPermissionKey(permissionType), true);
    }
}

public class PersistentPermissionInfo(bool hasRequested, bool hasSkippedRequest)
{
    public bool HasRequested { get; } = hasRequested;

    public bool HasSkippedRequest { get; } = hasSkippedRequest;

    /// <summary>
    /// True once either flag is set. Both false means the user has neither seen nor skipped the
    /// request.
    /// </summary>
    public bool UserHasTakenAction => HasSkippedRequest || HasRequested;
}
