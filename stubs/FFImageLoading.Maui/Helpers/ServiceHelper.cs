// Stand-in for FFImageLoading.Maui (not served): resolves a service from the running MAUI app's
// service provider; default when the app has none (not started yet).
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace FFImageLoading.Helpers;

public static class ServiceHelper
{
    public static T? GetService<T>()
    {
        var services = IPlatformApplication.Current?.Services
            ?? Application.Current?.Handler?.MauiContext?.Services;
        return services is null ? default : services.GetService<T>();
    }
}
