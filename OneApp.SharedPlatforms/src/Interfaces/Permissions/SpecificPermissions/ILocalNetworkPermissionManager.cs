/*
 * Local network permission manager whose authorization status is fetched asynchronously instead of
 * being read directly.
 */
using OneApp.SharedPlatforms.Models.Permissions;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;

public interface ILocalNetworkPermissionManager : ISpecificPermissionManager
{
    Task<AppPermissionStatus> GetPermissionBeenAuthorizedAsync();
}
