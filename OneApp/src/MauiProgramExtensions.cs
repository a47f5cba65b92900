/*
 * Sets a MAUI builder up with the App class, the toolkit and its media element, logging, exception
 * handling and startup, then registers services, pages, models and flows, and returns the same
 * builder for chaining.
 */
using CommunityToolkit.Maui;
using OneApp.Extensions;

namespace OneApp;

public static class MauiProgramExtensions
{
    public static MauiAppBuilder UseSharedMauiApp(this MauiAppBuilder builder)
    {
        builder.UseMauiApp<App>()
               .UseMauiCommunityToolkit()
               .UseMauiCommunityToolkitMediaElement()
               .ConfigureLogging()
               .UseGlobalExceptionHandler()
               .UseAppStart();
        builder.Services.SetupServices().SetupPages().SetupPageModels().SetupViewModels().SetupSetupFlows();
        return builder;
    }
}
