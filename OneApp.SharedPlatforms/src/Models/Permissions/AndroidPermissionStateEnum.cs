/*
 * Two-state Android permission result, where denied is 0 and granted is 1.
 */
namespace OneApp.SharedPlatforms.Models.Permissions;

public enum AndroidPermissionStateEnum
{
    PermissionDenied,
    PermissionGranted
}
