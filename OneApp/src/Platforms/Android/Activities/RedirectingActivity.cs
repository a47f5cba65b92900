/*
 * Android entry activity for incoming app links, a custom action and a custom onboarding scheme.
 * Each intent is handed to the deep-linking manager together with whether this activity is the
 * task root, and the activity then finishes. This holds both for the intent that starts the
 * activity and for one that reaches an instance already running. The redirect runs in the
 * background, and its errors are written to the log.
 */
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using FFImageLoading.Helpers;
using OneApp.Platforms.Android.Interfaces;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Platforms.Android.Activities;

/// <summary>
/// SingleTask sends a repeated link to OnNewIntent instead of creating a new instance, and
/// NoHistory keeps this screen out of the back stack. The first link filter accepts any path under
/// its prefix, while the other link filters require the exact path; AutoVerify asks Android to
/// verify the app's claim to those hosts.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme",
    ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
    Exported = true,
    NoHistory = true,
    LaunchMode = global::Android.Content.PM.LaunchMode.SingleTask,
    Name = "com.bang_allavel.OneApp.redirecting_activity")]
[IntentFilter
(
actions: new[] { Intent.ActionView },
Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
DataSchemes = new[] { "https" },
DataHost = "cloud.bang-allavel.com",
DataPathPrefix = "/manage/preferred-dealer",
AutoVerify = true
)]
[IntentFilter
(
actions: new[] { Intent.ActionView },
Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
DataSchemes = new[] { "https" },
DataHost = "int-cloud.bang-allavel.com",
DataPath = "/manage/preferred-dealer",
AutoVerify = true
)]
[IntentFilter
(
actions: new[] { Intent.ActionView },
Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
DataSchemes = new[] { "https" },
DataHost = "cloud.bang-allavel.com",
DataPath = "/applinks/tidal/signedin",
AutoVerify = true
)]
[IntentFilter
(
actions: new[] { "google.home.OneAppAction" },
Categories = new[] { Intent.CategoryDefault }
)]
[IntentFilter
(
actions: new[] { Intent.ActionView },
Categories = new[] { Intent.CategoryDefault },
DataScheme = "bang_allavel",
DataHost = "onboarding"
)]
public class RedirectingActivity : AppCompatActivity
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("RedirectingActivity");

    protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // OnCreate handles the launching intent; later intents arrive through OnNewIntent.
        BackgroundTask.RunNonBlocking(TryRedirectAsync(Intent), ex => _logger.Error(ex, "Exception occured during redirect"));
    }

    protected override void OnNewIntent(Intent intent)
    {
        base.OnNewIntent(intent);
        Redirect(intent);
    }


    private void Redirect(Intent intent)
    {
        BackgroundTask.RunNonBlocking(TryRedirectAsync(intent), ex => _logger.Error(ex, "Exception occured during redirect"));
    }

    private async Task TryRedirectAsync(Intent intent)
    {
        _logger.Info($"Attempting to redirect. IsTaskRoot = {IsTaskRoot} Intent = {intent.DataString}");

        // IsTaskRoot is true when no other activity of the app sits below this one in the task,
        // and it is passed to the manager with the intent.
        await ServiceHelper.GetService<IDeepLinkingManager>().RedirectIfRequestedAsync(this, intent, IsTaskRoot);

        // Finish runs only after the redirect completes, so the activity stays open until then.
        Finish();
    }
}
