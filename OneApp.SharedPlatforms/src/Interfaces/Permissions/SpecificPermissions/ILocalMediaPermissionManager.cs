/*
 * Local media permission manager that exposes its current status as a property.
 */
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;

public interface ILocalMediaPermissionManager : ISpecificPermissionManager
{
    AppPermissionStatus PermissionStatus { get; }
}
