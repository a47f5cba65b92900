/*
 * Reports ultra-wideband permission as not granted (false, not null), and requests return false
 * without prompting.
 */
using OneApp.Application.Interfaces.Uwb;

namespace OneApp.Platforms.Android.Managers.Permissions;

public class UltraWideBandPermissionManager : IUltraWideBandPermissionManager
{
	public Task<bool?> HasPermissionsAsync()
	{
        return Task.FromResult<bool?>(false);
    }

	public Task<bool> RequestPermissionsAsync()
	{
		return Task.FromResult(false);
	}
}
