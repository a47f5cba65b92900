namespace OneApp.SharedPlatforms.Models.Permissions;

/// <summary>
/// List of per-permission results for one Android request code.
/// </summary>
public class AndroidPermissionResultBlock(int requestCode) : List<AndroidRequestedPermissionResult>
{
    public int RequestCode { get; } = requestCode;

    /// <summary>
    /// An empty block counts as not granted, because All returns true on an empty list.
    /// </summary>
    public bool AreAllPermissionsGranted => Count > 0 ? this.All(x => x.PermissionState == AndroidPermissionStateEnum.PermissionGranted) : false;
}
