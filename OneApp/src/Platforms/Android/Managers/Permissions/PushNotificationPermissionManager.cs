/*
 * Push notification permission manager for the shared SpecificPermissionManagerBase flow. Status
 * comes from AppPermissionChecker for the current activity, and requests go through this
 * instance's own AppPermissionRequester, which needs the activity's result forwarded through
 * AndroidOnly_OnRequestPermissionsResult. Initialize also starts the push notification service
 * without waiting for it.
 */
using OneApp.Application.Managers.Permissions;
using OneApp.Application.Services.Permissions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Permissions.SpecificPermissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Utilities.Threading;

namespace OneApp.Platforms.Android.Managers.Permissions;

public class PushNotificationPermissionManager : SpecificPermissionManagerBase, IPushNotificationPermissionManager
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("PushNotificationPermissionManager");

    private readonly AppPermissionChecker _permissionChecker;
    private readonly AppPermissionRequester _permissionRequester;
    private readonly IAndroidPushNotificationService _androidPushNotificationService;

    public PushNotificationPermissionManager(ITinyMessengerHub tinyMessengerHub, IAndroidPushNotificationService androidPushNotificationService, CoreDeviceInformation deviceInformation)
		: base(tinyMessengerHub, deviceInformation)
	{
		_permissionChecker = new AppPermissionChecker();
		_permissionRequester = new AppPermissionRequester();
		_androidPushNotificationService = androidPushNotificationService;
	}

    public override PermissionTypesEnum PermissionType => PermissionTypesEnum.PushNotification;

    public void AndroidOnly_OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResult)
	{
		_permissionRequester.OnRequestPermissionsResult(permissionResult);
	}

	public void Initialize()
	{
		// Initialize returns at once. A failure in the service's initialization is logged as an
		// error rather than thrown to the caller.
		BackgroundTask.RunNonBlocking(_androidPushNotificationService.InitializeAsync(), ex =>
		{
			_logger.Error(ex, "Failed to register android push notification service");
		});
	}

	public void Dispose()
	{
	}

	public Task<AppPermissionStatus> GetPermissionBeenAuthorizedAsync()
	{
		// This has the same result as the base status read and queries the checker each time.
		return GetPermissionStatusAsync();
	}

	protected override Task<AppPermissionStatus> GetPermissionStatusAsync()
	{
		return Task.FromResult(_permissionChecker.IsPushNotificationPermissionsGranted(Platform.CurrentActivity));
	}

	protected override async Task<bool> TryRequestPermissionAsync()
	{
		// If there is no current activity, the requester throws InvalidOperationException and
		// clears its pending state.
		return await _permissionRequester.RequestPushNotificationPermissionAsync(Platform.CurrentActivity);
	}
}
