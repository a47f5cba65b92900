/*
 * Opens other apps, store pages, settings screens and maps on Android by building intents and
 * starting them from the application context. Each launch adds the NewTask flag, since the
 * application context is not an activity. The Get...Uri overrides supply the platform strings for
 * these calls: store links, settings action names, a "package:" URI for the app details page and a
 * geo URI for maps. StartAndroidAppIntent is the shared path for opening another app: it tries the
 * app URI first and falls back to its store page when no activity can handle it.
 */
using Microsoft.Maui.ApplicationModel;
using Android.Content;
using Android.Provider;
using Uri = Android.Net.Uri;

namespace OneApp.Platforms.Android.Services
{
    public class AndroidExternalAppService : OneApp.Services.ExternalAppService
    {
        public override void OpenApp(KeyValuePair<string, string> appIdentifier)
        {
            // The returned task is not awaited, so this method returns before the launch
            // completes; the key is used both as the intent host and as the package name.
            _ = Launcher.OpenAsync($"intent://{appIdentifier.Key}#Intent;package={appIdentifier.Key};end");
        }

        protected override void OpenAppSettingsUri(string uri)
        {
            var appContext = global::Android.App.Application.Context;
            // This action shows one app's details page, and the data URI picks the app, such as
            // the "package:" string from GetAppSettingsUri.
            var intent = new Intent(Settings.ActionApplicationDetailsSettings);
            intent.SetData(Uri.Parse(uri));
            // Android refuses to start an activity from a non-activity context unless this flag is
            // set.
            intent.AddFlags(ActivityFlags.NewTask);
            appContext.StartActivity(intent);
        }

        protected override void OpenGlobalSettingsUri(string uri)
        {
            var context = global::Android.App.Application.Context;
            // Here the string is used as an intent action, such as the Settings constants returned
            // below, not as a URI to parse.
            var intent = new Intent(uri);
            intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }

        protected override void OpenUri(string uri)
        {
            var appContext = global::Android.App.Application.Context;
            var intent = new Intent(Intent.ActionView, Uri.Parse(uri));
            intent.AddFlags(ActivityFlags.NewTask);
            appContext.StartActivity(intent);
        }

        protected override void OpenMediaApp(string appUri, string storeUri)
        {
            StartAndroidAppIntent(appUri, storeUri);
        }

        protected override Task<bool> OpenAppAsync(string uri, string storeUri)
        {
            // Completes synchronously: true when the app URI opened, false when the store fallback
            // was used.
            return Task.FromResult(StartAndroidAppIntent(uri, storeUri));
        }

        protected sealed override string GetSpotifyStoreUri()
        {
            return "market://details?id=com.spotify.music";
        }

        protected override string GetTidalStoreUri()
        {
            return "market://details?id=com.aspiro.tidal";
        }

        protected override string GetDeezerStoreUri()
        {
            return "market://details?id=deezer.android.app";
        }

        protected override string GetBangAllavelStoreUri()
        {
            return "market://details?id=com.bang_allavel.OneApp";
        }

        protected override string GetGoogleHomeStoreUri()
        {
            return "market://details?id=com.google.android.apps.chromecast.app";
        }

        protected override string GetGoogleAssistantStoreUri()
        {
            return "market://details?id=com.google.android.apps.googleassistant";
        }

        protected override string GetGoogleAssistantUri()
        {
            return "googleassistant://";
        }

        protected override string GetAmazonAlexaStoreUri()
        {
            return "market://details?id=com.amazon.dee.app";
        }

        protected override string GetBluetoothSettingsUri()
        {
            // This is an action name, not a URI; OpenGlobalSettingsUri passes it straight to the
            // Intent constructor as the action.
            return Settings.ActionBluetoothSettings;
        }

        protected override string GetLocationSettingsUri()
        {
            return Settings.ActionLocationSourceSettings;
        }

        protected override string GetWiFiSettingsUri()
        {
            return Settings.ActionWifiSettings;
        }

        protected override string GetAppSettingsUri()
        {
            // For a package named com.example this gives "package:com.example".
            return "package:" + AppInfo.PackageName;
        }

        protected override string GetPlatformMapsUri(string latitude, string longitude, string label)
        {
            // The values are inserted as given, so "12.5", "-3.1" and "Home" give
            // "geo:12.5,-3.1?q=Home".
            return $"geo:{latitude},{longitude}?q={label}";
        }

        /// <summary>
        /// Returns true when the app URI was launched and false after falling back to the store
        /// URI; an exception from the fallback start reaches the caller.
        /// </summary>
        private bool StartAndroidAppIntent(string appUri, string storeUri)
        {
            var context = global::Android.App.Application.Context;

            try
            {
                var intent = new Intent(Intent.ActionView);
                intent.SetData(Uri.Parse(appUri));
                intent.AddFlags(ActivityFlags.NewTask);

                context.StartActivity(intent);

                return true;
            }
            catch (ActivityNotFoundException)
            {
                // Reached only when no installed activity handles appUri, so the store link opens
                // instead.
                var intent = new Intent(Intent.ActionView, Uri.Parse(storeUri));
                intent.AddFlags(ActivityFlags.NewTask);

                context.StartActivity(intent);

                return false;
            }
        }
    }
}
