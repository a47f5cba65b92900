using System.Threading.Tasks;
using OneApp.Application.Managers.Permissions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Platforms.Android.Managers.Permissions;

/// <summary>
///  Manager for the local network permission 
///
///  Android Local network access does not have such a native permission, so
///  a fixed status is reported and no request is made.
/// </summary>
public class LocalNetworkPermissionManager : SpecificPermissionManagerBase, ILocalNetworkPermissionManager
{
    public LocalNetworkPermissionManager(ITinyMessengerHub messengerHub, CoreDeviceInformation deviceInformation) : base(messengerHub, deviceInformation)
    {
    }

    public override PermissionTypesEnum PermissionType => PermissionTypesEnum.LocalNetwork;

    /// <summary>
    /// Public entry point that returns the same fixed status.
    /// </summary>
    public Task<AppPermissionStatus> GetPermissionBeenAuthorizedAsync()
    {
        return GetPermissionStatusAsync();
    }

    protected override Task<AppPermissionStatus> GetPermissionStatusAsync()
    {
        // Android has no native local network permission, so this fixed status is built without
        // asking the system and every call gets the same result.
        return Task.FromResult(AppPermissionStatus.CreateAndroidStatus(false, false));
    }

    protected override Task<bool> TryRequestPermissionAsync()
    {
        // Always reports false and never shows a request to the user.
        return Task.FromResult(false);
    }
}
