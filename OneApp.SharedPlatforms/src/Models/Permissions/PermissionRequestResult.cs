/*
 * Immutable result holding whether a requested permission was granted.
 */
namespace OneApp.SharedPlatforms.Models.Permissions;

public class PermissionRequestResult(bool isPermissionGranted)
{
    public bool IsPermissionGranted { get; } = isPermissionGranted;
}
