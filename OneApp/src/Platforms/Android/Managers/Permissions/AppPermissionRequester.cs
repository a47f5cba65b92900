/*
 * Turns Android's callback-based permission requests into awaitable tasks. For location, Bluetooth
 * and push notifications, a request stores a TaskCompletionSource, calls
 * ActivityCompat.RequestPermissions with its own request code, and awaits the task. The activity
 * must forward results to OnRequestPermissionsResult, which routes them by code to complete and
 * clear the matching source. A caller arriving while a request of the same kind is pending shares
 * its task instead of prompting again. The camera and storage request keeps no source and its code
 * is not routed.
 */
using Android;
using Android.App;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Utilities.Threading;

namespace OneApp.Platforms.Android.Managers.Permissions;

public class AppPermissionRequester
{
	/// <summary>
	/// These codes link each request to its result, so a code must match between RequestPermissions
	/// and the switch in OnRequestPermissionsResult.
	/// </summary>
	private const int LocationPermissionRequestCode = 100;
	private const int BluetoothPermissionRequestCode = 101;
	private const int PushNotificationPermissionRequestCode = 102;
	private const int ReadWriteCameraPermissionRequestCode = 98;

	/// <summary>
	/// A non-null source means a request of that kind is pending.
	/// </summary>
	private TaskCompletionSource<bool> _requestBluetoothPermissionsCompletionSource;
	private TaskCompletionSource<bool> _requestLocationPermissionsCompletionSource;
	private TaskCompletionSource<bool> _requestPushNotificationPermissionCompletionSource;

	public event EventHandler PermissionsGrantedChanged;

	/// <summary>
	/// Results with any other code, including the camera code 98, are ignored.
	/// </summary>
	public void OnRequestPermissionsResult(AndroidPermissionResultBlock permissionResults)
	{
		switch (permissionResults.RequestCode)
		{
			case LocationPermissionRequestCode:
				HandleRequestResult(ref _requestLocationPermissionsCompletionSource, permissionResults);
				break;
			case BluetoothPermissionRequestCode:
				HandleRequestResult(ref _requestBluetoothPermissionsCompletionSource, permissionResults);
				break;
			case PushNotificationPermissionRequestCode:
				HandleRequestResult(ref _requestPushNotificationPermissionCompletionSource, permissionResults);
				break;
		}
	}

	public async Task<bool> RequestLocationPermissionAsync(Activity activity)
	{
		// A request of this kind is already pending, so this caller awaits the same result and no
		// second dialog is shown.
		if (_requestLocationPermissionsCompletionSource != null)
			return await _requestLocationPermissionsCompletionSource.Task;

		_requestLocationPermissionsCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			RequestLocationPermission(activity);
		}
		catch
		{
			// Clearing the source after a failed launch lets a later call try again; the exception
			// still reaches the caller.
			_requestLocationPermissionsCompletionSource = null;
			throw;
		}

		return await _requestLocationPermissionsCompletionSource.Task;
	}

	public async Task<bool> RequestBluetoothPermissionAsync(Activity activity)
	{
		// This follows the same share-or-start pattern as the location request.
		if (_requestBluetoothPermissionsCompletionSource != null)
			return await _requestBluetoothPermissionsCompletionSource.Task;

		_requestBluetoothPermissionsCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			RequestBluetoothPermission(activity);
		}
		catch
		{
			_requestBluetoothPermissionsCompletionSource = null;
			throw;
		}

		return await _requestBluetoothPermissionsCompletionSource.Task;
	}

	public async Task<bool> RequestPushNotificationPermissionAsync(Activity activity)
	{
		// This follows the same share-or-start pattern as the location request.
		if (_requestPushNotificationPermissionCompletionSource != null)
			return await _requestPushNotificationPermissionCompletionSource.Task;

		_requestPushNotificationPermissionCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			RequestPushNotificationPermission(activity);
		}
		catch
		{
			_requestPushNotificationPermissionCompletionSource = null;
			throw;
		}

		return await _requestPushNotificationPermissionCompletionSource.Task;
	}

	/// <summary>
	/// Nothing is awaited or returned, so the caller never learns the outcome.
	/// </summary>
	public void FireAndForgetRequestReadWriteCameraPermissionAsync(Activity activity)
	{
		RequestReadWriteCameraPermission(activity);
	}

	/// <summary>
	/// The source is passed by reference so the field is cleared before the task completes.
	/// Continuations that run inline from TrySetResult and start a new request therefore find the
	/// slot empty.
	/// </summary>
	private void HandleRequestResult(ref TaskCompletionSource<bool> taskCompletionSource, AndroidPermissionResultBlock permissionResults)
    {
        var completionSource = taskCompletionSource;
        taskCompletionSource = null;

        completionSource?.TrySetResult(permissionResults.AreAllPermissionsGranted);

        // The event fires only for a result that completes a pending request from this instance,
        // and only when every permission in it was granted.
        if (completionSource != null && permissionResults.AreAllPermissionsGranted)
            PermissionsGrantedChanged?.Invoke(this, null);
    }

	private void RequestLocationPermission(Activity activity)
	{
		RequestFineLocationPermissions(activity);
	}

	private void RequestBluetoothPermission(Activity activity)
	{
		// In API 31(v12:SnowConeV2), they added new Bluetooth scan and connect permissions
		if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.S)
		{
			RequestBluetoothPermission_v31(activity);
			return;
		}

		// Prior to V31 need the Location permissions to access Bluetooth
		RequestBluetoothPermissionsByFineLocation(activity);
	}

	private void RequestBluetoothPermission_v31(Activity activity)
	{
		// A null activity throws; the caller clears the stored source, so later callers start afresh.
		if (activity != null)
		{
			// All three permissions share one code, and AreAllPermissionsGranted requires every
			// one of them for a true result.
			ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.BluetoothScan,
																Manifest.Permission.BluetoothConnect,
																Manifest.Permission.AccessFineLocation }
												, BluetoothPermissionRequestCode);
		}
		else
		{
			throw new InvalidOperationException($"There is no current Activity to use when requesting the Location (V31) permission.");
		}
	}

	private void RequestBluetoothPermissionsByFineLocation(Activity activity)
	{
		if (activity != null)
		{
			// Before API 31, only fine location is requested, but under the Bluetooth code so the
			// result completes the Bluetooth task.
			ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.AccessFineLocation }
												, BluetoothPermissionRequestCode);
		}
		else
		{
			throw new InvalidOperationException($"There is no current Activity to use when requesting the Bluetooth Location permission.");
		}
	}

	private void RequestFineLocationPermissions(Activity activity)
	{
		if (activity != null)
		{
			ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.AccessFineLocation }
												, LocationPermissionRequestCode);
		}
		else
		{
			throw new InvalidOperationException($"There is no current Activity to use when requesting the Location permission.");
		}
	}

	private void RequestReadWriteCameraPermission(Activity activity)
	{
		if (activity != null)
		{
			// This uses code 98, which OnRequestPermissionsResult does not route, so no task or
			// event follows.
			ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.WriteExternalStorage,
																Manifest.Permission.ReadExternalStorage,
																Manifest.Permission.Camera }
												, ReadWriteCameraPermissionRequestCode);
		}
		else
		{
			throw new InvalidOperationException($"There is no current Activity to use when requesting the Read/Write/Camera permissions.");
		}
	}

	private void RequestPushNotificationPermission(Activity activity)
	{
		if (activity != null)
		{
			// POST_NOTIFICATIONS is a runtime permission from Android 13 (API 33).
			ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.PostNotifications }
												, PushNotificationPermissionRequestCode);
		}
		else
		{
			throw new InvalidOperationException($"There is no current Activity to use when requesting the notification permissions.");
		}
	}
}
