namespace OneApp.SharedPlatforms.Models.Permissions;

/// <summary>
/// This class holds the status and permissions for a particular permission on a particular OS version.
/// </summary>
/// <param name="permissionType"></param>
/// <param name="permissionStatus"></param>
/// <param name="hasAskedPermissionInCurrentUserSession"></param>
/// <param name="permissionSpecs"></param>
public class PermissionState(
    PermissionTypesEnum permissionType,
    AppPermissionStatus permissionStatus,
    bool hasAskedPermissionInCurrentUserSession,
    PermissionSpecs permissionSpecs)
{
    /// <summary>
    /// The <see cref="PermissionTypesEnum"/> for this <see cref="PermissionState"/>
    /// </summary>
    public PermissionTypesEnum PermissionType { get; } = permissionType;

    /// <summary>
    /// The <see cref="AppPermissionStatus"/> for this <see cref="PermissionState"/>
    /// </summary>
    public AppPermissionStatus PermissionStatus { get; } = permissionStatus;

    /// <summary>
    /// Returns true if we have asked for this permission in the current user session.
    /// We have to ask for the permission because some permissions are required to be
    /// asked for at app start, but they can't be asked for more than once in the whole
    /// app session.
    /// </summary>
    public bool HasAskedPermissionInCurrentUserSession { get; } = hasAskedPermissionInCurrentUserSession;

    /// <summary>
    /// The <see cref="PermissionSpecs"/> for this <see cref="PermissionState"/>.
    /// It reflects the permission requirements on this OS and version.
    /// </summary>
    public PermissionSpecs PermissionSpecs { get; } = permissionSpecs;
}
