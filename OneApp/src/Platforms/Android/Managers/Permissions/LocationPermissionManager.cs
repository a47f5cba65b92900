/*
 * Location permission manager for the shared SpecificPermissionManagerBase flow. Status comes from
 * AppPermissionChecker for the current activity, and requests go through this instance's own
 * AppPermissionRequester. The activity's permission result must be forwarded through
 * AndroidOnly_OnRequestPermissionsResult to complete a pending request. PermissionUpdated
 * subscribes directly to the requester's granted event.
 */
using OneApp.Application.Managers.Permissions;
using OneApp.Application.Services.Permissions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Platforms.Android.Managers.Permissions;

public class LocationPermissionManager : SpecificPermissionManagerBase, ILocationPermissionManager
{
	private readonly AppPermissionChecker _permissionChecker;
	private readonly AppPermissionRequester _permissionRequester;

	public LocationPermissionManager(ITinyMessengerHub tinyMessengerHub, CoreDeviceInformation deviceInformation)
		: base(tinyMessengerHub, deviceInformation)
    {
        _permissionChecker = new AppPermissionChecker();
        // This requester is separate from the ones in the other managers, so only results
        // forwarded to this instance can complete its location requests.
        _permissionRequester = new AppPermissionRequester();
    }

    public override PermissionTypesEnum PermissionType => PermissionTypesEnum.Location;

    public event EventHandler PermissionUpdated
    {
		add => _permissionRequester.PermissionsGrantedChanged += value;
		remove => _permissionRequester.PermissionsGrantedChanged -= value;
	}

	public void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult)
	{
        _permissionRequester.OnRequestPermissionsResult(permissionResult);
	}

	public AppPermissionStatus GetLocationPermissionStatus()
    {
	    return _permissionChecker.IsLocationPermissionsGranted(Platform.CurrentActivity);
    }

	protected override Task<AppPermissionStatus> GetPermissionStatusAsync()
    {
        return Task.FromResult(GetLocationPermissionStatus());
    }

	protected override async Task<bool> TryRequestPermissionAsync()
    {
        // If there is no current activity, the requester throws InvalidOperationException and
        // clears its pending state.
        return await _permissionRequester.RequestLocationPermissionAsync(Platform.CurrentActivity);
	}
}
