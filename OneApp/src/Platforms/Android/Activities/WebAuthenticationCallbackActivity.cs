/*
 * Registers an Android activity that receives browser redirects for the app's custom
 * authentication scheme and passes them to MAUI's WebAuthenticator through its callback base
 * class, with no code of its own.
 */
using Android.App;
using Android.Content.PM;
using Microsoft.Maui.Authentication;

namespace OneApp.Platforms.Android.Activities
{
    [Activity(NoHistory = true, LaunchMode = LaunchMode.SingleTop, Exported = true)]
    [IntentFilter(new[] { global::Android.Content.Intent.ActionView },
        Categories = new[] { global::Android.Content.Intent.CategoryDefault, global::Android.Content.Intent.CategoryBrowsable },
        DataScheme = /*CALLBACK_SCHEME*/ "belreramobileappauth")]
    public class WebAuthenticationCallbackActivity : WebAuthenticatorCallbackActivity
    {
    }
}
