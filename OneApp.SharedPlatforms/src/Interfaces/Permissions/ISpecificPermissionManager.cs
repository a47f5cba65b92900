/*
 * Base contract for a single permission: request it if needed, and track whether the user was
 * asked in this session.
 */
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Permissions;

public interface ISpecificPermissionManager
{
    bool HasAskedUserInSession { get; }
    Task<bool> RequestPermissionIfNeededAsync();
}
