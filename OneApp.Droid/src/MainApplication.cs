using Android.App;
using Android.Runtime;

namespace OneApp.Droid;

/// <summary>
/// The Android application: the host creates it first, and it builds the app with MauiProgram.
/// </summary>
[Application]
public class MainApplication : MauiApplication
{
    public MainApplication(IntPtr handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
