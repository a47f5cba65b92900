using Android;
using Android.Content.PM;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using OneApp.Common;
using OneApp.Interfaces.Platform;
using OneApp.Platforms.Android;

namespace OneApp.Droid.Platform;

/// <summary>
/// The fine location permission of the app. Android cannot tell a permission never asked for from
/// one denied for good, so both read as NotDetermined; a denial the user may be asked again about
/// reads as Denied. Restricted does not exist on Android.
/// </summary>
public class LocationPermission : ILocationPermission
{
    /// <summary>
    /// Asks through the current activity; without one nothing is asked.
    /// </summary>
    public void RequestPermission()
    {
        var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
        if (activity != null)
        {
            ActivityCompat.RequestPermissions(activity, new[] { Manifest.Permission.AccessFineLocation }, AppRequestCodes.LocationPermissionRequestCode);
        }
    }

    public PlatformServices.LocationPermissionStatuses GetPermissionStatus()
    {
        var activity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
        var context = (global::Android.Content.Context)activity ?? global::Android.App.Application.Context;

        if (ContextCompat.CheckSelfPermission(context, Manifest.Permission.AccessFineLocation) == Permission.Granted)
        {
            return PlatformServices.LocationPermissionStatuses.Allowed;
        }

        return activity != null && ActivityCompat.ShouldShowRequestPermissionRationale(activity, Manifest.Permission.AccessFineLocation)
            ? PlatformServices.LocationPermissionStatuses.Denied
            : PlatformServices.LocationPermissionStatuses.NotDetermined;
    }
}
