/*
 * Immutable pair of one requested Android permission name and its resulting state, used as the
 * item type of AndroidPermissionResultBlock.
 */
namespace OneApp.SharedPlatforms.Models.Permissions;

public class AndroidRequestedPermissionResult
{
    public AndroidRequestedPermissionResult(string permission, AndroidPermissionStateEnum permissionState)
    {
        Permission = permission;
        PermissionState = permissionState;
    }

    public string Permission { get; }

    public AndroidPermissionStateEnum PermissionState { get; }
}
