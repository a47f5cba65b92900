/*
 * Integer request codes for Android permission and Bluetooth-enable requests. Each value is
 * distinct, so a result callback can tell which request it answers.
 */
using System.Reactive.Subjects;
using Android.Content;
using Android.OS;

namespace OneApp.Platforms.Android;

public static class AppRequestCodes
{
    public const int LocationPermissionRequestCode = 100;
    public const int BluetoothAndLocationPermissionRequestCode = 101;
    public const int PostNotificationPermissionRequestCode = 102;
    public const int ReadExternalPermissionRequestCode = 98;
    public const int EnableBluetoothRequestCode = 99;
}
