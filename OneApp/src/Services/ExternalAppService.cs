/*
 * Opens external apps, system settings and URI handlers through a platform-neutral front and
 * leaves the mechanics of each action to platform subclasses. The base class owns the fixed app
 * URI schemes and builds dialer, email, maps and setup URIs. Subclasses supply store links,
 * settings URIs and the actual open calls. App openers pair an app URI with a store URI and pass
 * both to the subclass, and the async variants return the bool that OpenAppAsync produces.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Services.ExternalAppServices;
using Uri = System.Uri;

namespace OneApp.Services
{
    public abstract class ExternalAppService : IExternalAppService
    {
        public const string WeChatAppIdentifier = "weixin";

        public const string WeChatPackageName = "com.tencent.mm";

        public abstract void OpenApp(KeyValuePair<string, string> appIdentifier);

        protected abstract void OpenGlobalSettingsUri(string uri);

        protected abstract void OpenAppSettingsUri(string uri);

        /// <summary>
        /// The public async open methods pass this bool straight through to their callers.
        /// </summary>
        protected abstract Task<bool> OpenAppAsync(string uri, string storeUri);

        protected abstract void OpenMediaApp(string appUri, string storeUri);

        protected abstract string GetSpotifyStoreUri();

        protected abstract string GetTidalStoreUri();

        protected abstract string GetDeezerStoreUri();

        protected abstract string GetBangAllavelStoreUri();

        protected abstract string GetGoogleHomeStoreUri();

        protected abstract string GetGoogleAssistantStoreUri();

        protected abstract string GetAmazonAlexaStoreUri();

        protected abstract string GetBluetoothSettingsUri();

        protected abstract string GetLocationSettingsUri();

        protected abstract string GetWiFiSettingsUri();

        protected abstract string GetAppSettingsUri();

        protected abstract string GetPlatformMapsUri(string latitude, string longitude, string label);

        protected abstract void OpenUri(string uri);

        protected abstract string GetGoogleAssistantUri();

        /// <summary>
        /// Returns the result of MAUI Launcher.CanOpenAsync for the fixed scheme, so it is true
        /// only when the platform reports a handler for that URI.
        /// </summary>
        public bool IsSpotifyInstalled()
        {
            return CanOpenApp(GetSpotifyUri());
        }

        /// <summary>
        /// The three media openers differ only in their pair of scheme and store URIs.
        /// </summary>
        public void OpenSpotifyApp()
        {
            OpenMediaApp(GetSpotifyUri(), GetSpotifyStoreUri());
        }

        public void OpenTidalApp()
        {
            OpenMediaApp(GetTidalUri(), GetTidalStoreUri());
        }

        public void OpenDeezerApp()
        {
            OpenMediaApp(GetDeezerUri(), GetDeezerStoreUri());
        }

        public void OpenBelreRaInStore()
        {
            // Using Uri since that is the platform agnostic method we are calling
            OpenUri(GetBangAllavelStoreUri());
        }

        /// <summary>
        /// Both Google Home openers share the store URI; the setup variant uses a setup-path URI
        /// instead of the apps URI.
        /// </summary>
        public async Task<bool> OpenAppGoogleHomeAppAsync()
        {
            return await OpenAppAsync(GetGoogleHomeUri(), GetGoogleHomeStoreUri());
        }

        public async Task<bool> OpenAppGoogleHomeAppForDeviceSetupAsync()
        {
            return await OpenAppAsync(GetGoogleHomeSetupUri(), GetGoogleHomeStoreUri());
        }

        public async Task<bool> OpenAppGoogleAssistantAppAsync()
        {
            return await OpenAppAsync(GetGoogleAssistantUri(), GetGoogleAssistantStoreUri());
        }

        /// <summary>
        /// A serial number switches the target to a setup deep link; see GetAmazonAlexaUri.
        /// </summary>
        public async Task<bool> OpenAppAmazonAlexaAppAsync(string? serialNumber = null)
        {
            string uri = GetAmazonAlexaUri(serialNumber);
            return await OpenAppAsync(uri, GetAmazonAlexaStoreUri());
        }

        /// <summary>
        /// The Bluetooth, location and Wi-Fi openers go through OpenGlobalSettingsUri, while
        /// OpenAppSettings uses its own app-settings hook.
        /// </summary>
        public void OpenBluetoothSettings()
        {
            OpenGlobalSettingsUri(GetBluetoothSettingsUri());
        }

        public void OpenLocationSettings()
        {
            OpenGlobalSettingsUri(GetLocationSettingsUri());
        }

        public void OpenWiFiSettings()
        {
            OpenGlobalSettingsUri(GetWiFiSettingsUri());
        }

        public void OpenAppSettings()
        {
            OpenAppSettingsUri(GetAppSettingsUri());
        }

        /// <summary>
        /// The number is appended without encoding, so +123 becomes tel:+123, and spaces or other
        /// characters pass through as given.
        /// </summary>
        public void OpenDialer(string number)
        {
            OpenUri("tel:" + number);
        }

        /// <summary>
        /// Uses the same raw concatenation as the dialer and produces a mailto: URI with the
        /// address unencoded.
        /// </summary>
        public void OpenEmail(string email)
        {
            OpenUri("mailto:" + email);
        }

        public void OpenGoogleMapsOrAppleMaps(string latitude, string longitude, string shopName)
        {
            OpenUri(GetMapsUri(latitude, longitude, shopName));
        }

        private bool CanOpenApp(string uri)
        {
            Task<bool> t = Launcher.CanOpenAsync(uri);
            return t.Result;
        }

        private string GetTidalUri()
        {
            return "tidal://";
        }

        private string GetSpotifyUri()
        {
            return "spotify://";
        }

        private string GetDeezerUri()
        {
            return "deezer://www.deezer.com";
        }

        private string GetGoogleHomeSetupUri()
        {
            return "googlehome://setup";
        }

        private string GetGoogleHomeUri()
        {
            return "comgooglecast://chromecast.com/apps";
        }

        private string GetAmazonAlexaUri(string? serialNumber = null)
        {
            if (!string.IsNullOrEmpty(serialNumber))
            {
                return "alexa://setup/" + serialNumber;
            }

            return "alexa://";
        }

        private string GetPOCDeeplinkUri()
        {
            return "pocdeeplink://";
        }

        private string GetPOCDeeplinkStoreUri()
        {
            return "market://details?id=com.pocdeeplink.app";
        }

        /// <summary>
        /// Only the label is escaped: Shop &amp; Co becomes Shop%20%26%20Co, and null or empty
        /// becomes an empty string. Latitude and longitude reach the platform builder unchanged,
        /// including null.
        /// </summary>
        private string GetMapsUri(string? latitude, string? longitude, string? shopName)
        {
            string encodedShopName = string.IsNullOrEmpty(shopName) ? string.Empty : Uri.EscapeDataString(shopName);
            return GetPlatformMapsUri(latitude, longitude, encodedShopName);
        }
    }
}
