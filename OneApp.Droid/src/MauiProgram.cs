/*
 * Builds the Android MAUI app after applying UseSharedMauiApp, registering Android implementations
 * of the toast and location-permission interfaces.
 */
using Microsoft.Extensions.Logging;
using OneApp.Droid.Platform;
using OneApp.Interfaces.Platform;

namespace OneApp.Droid;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseSharedMauiApp();

        // Register interface and implementation
        Microsoft.Maui.Controls.DependencyService.Register<IToast, ToastMessage>();
        // Both registrations go to the static DependencyService rather than builder.Services, so
        // callers get them through DependencyService.Get.
        Microsoft.Maui.Controls.DependencyService.Register<ILocationPermission, OneApp.Droid.Platform.LocationPermission>();

        return builder.Build();
    }
}
