using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Platforms.Android.Managers.Permissions;

/// <summary>
/// Reads the current state of the permissions AppPermissionRequester asks for; a kind counts as
/// granted only when every permission in it is granted.
/// </summary>
public class AppPermissionChecker
{
	public AppPermissionStatus IsLocationPermissionsGranted(Activity activity)
	{
		return GetStatus(activity, Manifest.Permission.AccessFineLocation);
	}

	/// <summary>
	/// From API 31 Bluetooth has its own scan and connect permissions; before that it needs fine
	/// location.
	/// </summary>
	public AppPermissionStatus IsBluetoothPermissionsGranted(Activity activity)
	{
		if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.S)
		{
			return GetStatus(activity, Manifest.Permission.BluetoothScan, Manifest.Permission.BluetoothConnect, Manifest.Permission.AccessFineLocation);
		}

		return GetStatus(activity, Manifest.Permission.AccessFineLocation);
	}

	/// <summary>
	/// Posting notifications needs no runtime permission before API 33.
	/// </summary>
	public AppPermissionStatus IsPushNotificationPermissionsGranted(Activity activity)
	{
		if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Tiramisu)
		{
			return AppPermissionStatus.CreateAndroidStatus(true, false);
		}

		return GetStatus(activity, Manifest.Permission.PostNotifications);
	}

	/// <summary>
	/// Without an activity the application context is checked and no rationale is reported.
	/// </summary>
	private static AppPermissionStatus GetStatus(Activity activity, params string[] permissions)
	{
		var context = (global::Android.Content.Context)activity ?? global::Android.App.Application.Context;
		bool isGranted = permissions.All(permission => ContextCompat.CheckSelfPermission(context, permission) == Permission.Granted);
		bool shouldShowRationale = activity != null && permissions.Any(permission => ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission));

		return AppPermissionStatus.CreateAndroidStatus(isGranted, shouldShowRationale);
	}
}
