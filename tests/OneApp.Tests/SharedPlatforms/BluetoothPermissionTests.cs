using OneApp.Application.Interfaces.Services;
using OneApp.Application.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Platforms.Android;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.SharedPlatforms;

/// <summary>On a fresh phone: the Bluetooth permissions the product scan needs.</summary>
[Collection(AppJoin.Globals)]
public class BluetoothPermissionTests
{
    /// <summary>The app's start-up request asks the phone's user for Bluetooth (the host's user allows it), so the scan may start.</summary>
    [Fact]
    public async Task OnAFreshPhoneTheStartUpRequestAsksForBluetooth()
    {
        using var app = new AppJoin();
        Platform.CurrentActivity = new MainActivity();
        try
        {
            var permissions = app.Get<IPermissionManager>();
            Assert.False((await permissions.GetPermissionStateAsync(PermissionTypesEnum.Bluetooth)).PermissionStatus.IsGranted);

            new InitialPermissionRequester(app.Get<IAppServices>(), app.Get<IAppManagers>(), permissions).FireAndForgetRequestAppPermissionsIfNeeded();
            for (var i = 0; i < 50 && !(await permissions.GetPermissionStateAsync(PermissionTypesEnum.Bluetooth)).PermissionStatus.IsGranted; i++)
            {
                await Task.Delay(200);
            }

            Assert.True((await permissions.GetPermissionStateAsync(PermissionTypesEnum.Bluetooth)).PermissionStatus.IsGranted);
        }
        finally
        {
            Platform.CurrentActivity = null;
            global::Android.App.Application.Context.GrantedPermissions.Clear();
        }
    }
}
