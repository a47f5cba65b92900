using Microsoft.Maui.Dispatching;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Controls.Views.Sheets;
using OneApp.Host;
using OneApp.Tests.Jobs;
using Xunit;

namespace OneApp.Tests.App;

[Collection(AppJoin.Globals)]
public class WindowAnimationTests
{
    /// <summary>
    /// A window as an activity shows it on the host (the Android stand-in's MauiApplication and MauiAppCompatActivity,
    /// the host's main thread): the app's sheet slides in and out on the display's ticker and each animation runs to
    /// its end, so the dialog's awaits return.
    /// </summary>
    [Fact]
    public void ASheetSlidesInAndOutToItsEnd()
    {
        var mainThread = new HostMainThread();
        var (dispatchers, context, application) = (DispatcherProvider.Current, global::Android.App.Application.Context, Microsoft.Maui.Controls.Application.Current);
        DispatcherProvider.SetCurrent(mainThread);
        try
        {
            new Phone().OnCreate();
            new Microsoft.Maui.MauiAppCompatActivity().PerformCreate(null);
            var page = (ContentPage)Microsoft.Maui.Controls.Application.Current!.Windows[0].Page!;
            var dismissed = false;
            var overlay = new SheetOverlay { DismissAction = () => dismissed = true };
            page.Content = overlay;
            var sheet = new BasicSelectionSheet(new BasicSelectionSheetModel { Title = "Sign-in failed", NegativeButtonText = "OK" });

            var shown = overlay.ShowContentAsync(sheet);
            mainThread.RunUntilIdle(TimeSpan.FromMilliseconds(300));
            Assert.True(shown.IsCompletedSuccessfully);
            Assert.Equal(0, sheet.TranslationY);

            var gone = overlay.DismissContentAsync();
            mainThread.RunUntilIdle(TimeSpan.FromMilliseconds(300));
            Assert.True(gone.IsCompletedSuccessfully);
            Assert.True(dismissed);
        }
        finally
        {
            DispatcherProvider.SetCurrent(dispatchers);
            global::Android.App.Application.Context = context;
            Microsoft.Maui.Controls.Application.Current = application;
            IPlatformApplication.Current = null;
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity = null;
        }
    }

    private sealed class Phone : Microsoft.Maui.MauiApplication
    {
        protected override MauiApp CreateMauiApp() => MauiApp.CreateBuilder().UseMauiApp<Shown>().Build();
    }

    private sealed class Shown : Microsoft.Maui.Controls.Application
    {
        protected override Window CreateWindow(IActivationState? activationState) => new(new ContentPage());
    }
}
