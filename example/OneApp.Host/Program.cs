// Host example for OneApp: does the Android host's part and no more. It makes this thread the
// app's main thread (MAUI's dispatcher and the SynchronizationContext), gives MAUI the device
// services it asks the platform for, creates the Android head's MainApplication (whose OnCreate
// builds MauiProgram.CreateMauiApp()); the launcher then starts the app's MainActivity, which
// creates the application's window. It prints the page the window shows: the first page, then
// each page put over it while the start settles. Usage:
//   dotnet run --project example/OneApp.Host
// ONEAPP_CLOUD_BASE_URL points the app at its cloud (the stand-in: stubs/OneAppCloud);
// ONEAPP_HOST_DATA is the phone's app-data folder (default: a folder under the temp folder).
// ONEAPP_HOST_BLE_DEVICES names the BLE device stand-ins in range (HostDevice.cs, BleDevicesNearby).
// ONEAPP_HOST_PUSH names the push messages the phone receives (HostDevice.cs, PushMessages).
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

        var mainApplication = new MainApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        mainApplication.OnCreate();
        // The launcher then starts the app's MainActivity (HostDevice), which shows the application's window;
        // what the start posted to the main thread runs before the pages are read.
        mainThread.RunUntilIdle(TimeSpan.FromMilliseconds(500));
        var window = mainApplication.Application.Windows.OfType<Window>().First();

        IReadOnlyList<Page> pages = window.Page is NavigationPage navigation ? navigation.Navigation.NavigationStack : window.Page is { } page ? [page] : [];
        foreach (var shown in pages.Concat(window.Page?.Navigation.ModalStack ?? []))
        {
            Console.WriteLine($"{shown.GetType().FullName}: \"{shown.Title}\"");
        }
        return pages.Count > 0 ? 0 : 1;
    }
}
