// Host example for OneApp: does the Android host's part and no more. It makes this thread the
// app's main thread (MAUI's dispatcher and the SynchronizationContext), gives MAUI the device
// services it asks the platform for, builds the Android head's MauiProgram.CreateMauiApp(),
// creates the application's window and prints the page it shows. Usage:
//   dotnet run --project example/OneApp.Host
// ONEAPP_CLOUD_BASE_URL points the app at its cloud (the stand-in: stubs/OneAppCloud);
// ONEAPP_HOST_DATA is the phone's app-data folder (default: a folder under the temp folder).
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;
using OneApp.Droid;

namespace OneApp.Host;

public static class Program
{
    public static int Main(string[] args)
    {
        var mainThread = new HostMainThread();
        SynchronizationContext.SetSynchronizationContext(mainThread);
        DispatcherProvider.SetCurrent(mainThread);
        HostDevice.Install(mainThread, Environment.GetEnvironmentVariable("ONEAPP_HOST_DATA") ?? Path.Combine(Path.GetTempPath(), "oneapp-host"));

        var mauiApp = MauiProgram.CreateMauiApp();
        var application = mauiApp.Services.GetRequiredService<IApplication>();
        var window = (Window)application.CreateWindow(new ActivationState(new MauiContext(mauiApp.Services)));
        // What the start posted to the main thread runs before the page is read.
        mainThread.RunUntilIdle(TimeSpan.FromMilliseconds(500));

        Console.WriteLine(Describe(window.Page));
        return 0;
    }

    /// <summary>The page on screen: for a navigation page, the page on top of its stack.</summary>
    public static string Describe(Page? page)
    {
        var shown = page is NavigationPage navigation ? navigation.CurrentPage : page;
        return shown == null ? "No page shown" : $"{shown.GetType().FullName}: \"{shown.Title}\"";
    }
}
