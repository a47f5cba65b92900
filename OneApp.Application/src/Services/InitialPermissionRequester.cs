/*
 * Starts a one-time background permission flow at app start-up. The public entry point sets a flag
 * and runs the async request chain without awaiting it. Failures go to the logger instead of back
 * to the caller. The chain handles the Android-only system permissions in order, then checks
 * whether the push-notification permission screen should be shown. Navigation is dispatched to the
 * main thread because the chain runs off the caller's context.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System.Threading.Tasks;
using OneApp.Application.Utilities.Extensions;

namespace OneApp.Application.Services;

/// <summary>
/// Requests start-up Bluetooth and notification permissions once per instance, without blocking the caller.
/// </summary>
public class InitialPermissionRequester
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("InitialPermissionRequester");

    private readonly IAppServices _appServices;

    private readonly IAppManagers _appManagers;

    private readonly IPermissionManager _permissionManager;

    /// <summary>
    /// Set before the background work starts, so later calls on this instance do nothing even if
    /// the first attempt threw or is still running.
    /// </summary>
    private bool _hasRequestedPermissions;

    public InitialPermissionRequester(IAppServices appServices, IAppManagers appManagers, IPermissionManager permissionManager)
    {
        _appServices = appServices;
        _appManagers = appManagers;
        _permissionManager = permissionManager;
    }

    public void FireAndForgetRequestAppPermissionsIfNeeded()
    {
        if (!_hasRequestedPermissions)
        {
            _hasRequestedPermissions = true;
            // The error callback is the only place a failure from the request chain surfaces,
            // because the returned task is not awaited.
            BackgroundTask.RunNonBlocking(RequestAppPermissionsIfNeededAsync(), delegate (System.Exception ex)
            {
                _logger.Error(ex, "Failed requesting app permissions");
            });
        }
    }

    private async Task RequestAppPermissionsIfNeededAsync()
    {
        // The Bluetooth (scanning for products) and notification permission requests are Android-only; the push
        // notification check then runs on every platform.
        if (_appServices.DeviceInformation.PlatformType == PlatformType.Android)
        {
            await _permissionManager.TryRequestPermissionIfNeededAsync(PermissionTypesEnum.Bluetooth);
            await _permissionManager.TryRequestPermissionIfNeededAsync(PermissionTypesEnum.Notification);
        }
        // Runs after both Android requests have completed, so on Android the push-notification
        // screen is never shown while a system permission prompt from this chain is still open.
        await GoToPushNotificationPermissionViewIfNeededAsync();
    }

    private async Task GoToPushNotificationPermissionViewIfNeededAsync()
    {
        PermissionState state = await _permissionManager.GetPermissionStateAsync(PermissionTypesEnum.PushNotification);
        // All four conditions must hold: the platform needs the permission, it is not granted, it
        // was not asked in this session, and the stored record shows no user action. If any one
        // fails, no navigation happens.
        if (state.PermissionSpecs.DoesPlatformNeedPermission && !state.PermissionStatus.IsGranted && !state.HasAskedPermissionInCurrentUserSession && !_permissionManager.PermissionInfoStorage.GetPersistentPushNotificationPermissionInfo().UserHasTakenAction)
        {
            UiContext.InvokeOnMainThread(delegate
            {
                _appServices.Navigation.NavigateToPushNotificationPermissionView();
            });
        }
    }
}
