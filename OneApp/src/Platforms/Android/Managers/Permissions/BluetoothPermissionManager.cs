/*
 * Bluetooth permission manager for the shared SpecificPermissionManagerBase flow. Status is read
 * by AppPermissionChecker against the current activity, and requests go through this instance's
 * own AppPermissionRequester. The activity's permission result must be forwarded through
 * AndroidOnly_OnRequestPermissionsResult to complete a pending request.
 * AndroidOnly_PermissionChanged subscribes directly to the requester's granted event.
 */
using Android;
using Android.OS;
using OneApp.Application.Managers.Permissions;
using OneApp.Application.Services.Permissions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Platforms.Android.Managers.Permissions;

public class BluetoothPermissionManager : SpecificPermissionManagerBase, IBluetoothPermissionManager
{
	private readonly AppPermissionChecker _permissionChecker;
	private readonly AppPermissionRequester _permissionRequester;

	public BluetoothPermissionManager(CoreDeviceInformation deviceInformation, ITinyMessengerHub messengerHub)
		: base(messengerHub, deviceInformation)
	{
		_permissionChecker = new AppPermissionChecker();
		// Each manager has its own requester, so results must be forwarded to this instance to
		// complete its requests.
		_permissionRequester = new AppPermissionRequester();
	}

	public event EventHandler AndroidOnly_PermissionChanged
    {
		add => _permissionRequester.PermissionsGrantedChanged += value;
		remove => _permissionRequester.PermissionsGrantedChanged -= value;
	}

    public override PermissionTypesEnum PermissionType => PermissionTypesEnum.Bluetooth;

	public void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult)
	{
		_permissionRequester.OnRequestPermissionsResult(permissionResult);
	}

	public AppPermissionStatus GetBluetoothPermissionStatus()
	{
		return _permissionChecker.IsBluetoothPermissionsGranted(Platform.CurrentActivity);
	}

	protected override Task<AppPermissionStatus> GetPermissionStatusAsync()
	{
		return Task.FromResult(GetBluetoothPermissionStatus());
	}

	protected override async Task<bool> TryRequestPermissionAsync()
	{
		// If there is no current activity, the requester throws InvalidOperationException and
		// clears its pending state.
		return await _permissionRequester.RequestBluetoothPermissionAsync(Platform.CurrentActivity);
	}
}
