/*
 * Local media permission is always reported as not granted here. IsPermissionGranted is false, the
 * status is the default AppPermissionStatus, and a request completes with false without showing
 * any prompt.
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

public class LocalMediaPermissionManager : SpecificPermissionManagerBase, ILocalMediaPermissionManager
{
    public LocalMediaPermissionManager(CoreDeviceInformation deviceInformation, ITinyMessengerHub messengerHub)
        : base(messengerHub, deviceInformation)
    {
    }

    public bool IsPermissionGranted => false;

    public override PermissionTypesEnum PermissionType => PermissionTypesEnum.LocalMedia;

    /// <summary>
    /// A new default status is created on every read.
    /// </summary>
    public AppPermissionStatus PermissionStatus => AppPermissionStatus.CreateDefaultStatus();

    protected override Task<AppPermissionStatus> GetPermissionStatusAsync()
	{
		return Task.FromResult(PermissionStatus);
	}

	protected override Task<bool> TryRequestPermissionAsync()
	{
		// No system dialog is shown.
		return Task.FromResult(false);
	}
}
