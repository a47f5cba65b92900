/*
 * Gives shared code one object for device facts, secure storage, preferences, location,
 * connectivity and user messages, mostly by forwarding to Xamarin.Essentials and Xamarin.Forms.
 * Toasts and location permission go through DependencyService, so they need a registered IToast or
 * ILocationPermission implementation. GetDeviceID and the cookie banner methods build on the
 * storage and preference wrappers, and because those wrappers are virtual, a subclass can swap the
 * stores beneath them.
 */
using System;
using System.Threading.Tasks;
using OneApp.Interfaces.Platform;
using Xamarin.Essentials;
using Xamarin.Forms;
using static Xamarin.Forms.Application;
using OneApp.Resources;

namespace OneApp.Common
{
    /// <summary>
    /// This class acts provides platform API's.
    /// </summary>
    /// <seealso cref="IXamarinEssentialsAPI,IVersionTracking,IDeviceInfo"/>
    public class PlatformServices : IPlatformServices
    {
        /// <summary>
        /// Secure storage key under which the generated device ID persists across launches.
        /// </summary>
        const string SSKEY_DEVICEID = "DeviceID";
        const string PKEY_COOKIEBANNEREXPIRYDATE = "CookieBannerExpiryDate";

        #region Enum
        public enum LocationPermissionStatuses
        {
            Denied, Allowed, Restricted, NotDetermined
        }

        #endregion

        /// <summary>
        /// These members are explicit interface implementations, so they are reachable only through
        /// an IDeviceInfo or IVersionTracking reference, not through a PlatformServices variable.
        /// </summary>
        string IDeviceInfo.Model { get { return DeviceInfo.Model; } }

        string IDeviceInfo.Manufacturer { get { return DeviceInfo.Manufacturer; } }

        string IDeviceInfo.Name { get { return DeviceInfo.Name; } }

        string IDeviceInfo.VersionString { get { return DeviceInfo.VersionString; } }

        string IDeviceInfo.Platform { get { return DeviceInfo.Platform.ToString(); } }

        string IDeviceInfo.Idiom { get { return DeviceInfo.Idiom.ToString(); } }

        DeviceType IDeviceInfo.DeviceType { get { return DeviceInfo.DeviceType; } }

        string IVersionTracking.CurrentVersion { get { return VersionTracking.CurrentVersion; } }

        public virtual string GetAppDataDirectory()
        {
            return FileSystem.AppDataDirectory;
        }

        public virtual async Task AddValueToSecureStorage(string key, string value)
        {
            await SecureStorage.SetAsync(key, value);
        }

        public virtual async Task<string> GetValueFromSecureStorage(string key)
        {
            return await SecureStorage.GetAsync(key);
        }

        public virtual bool RemoveValueFromSecureStorage(string key)
        {
            return SecureStorage.Remove(key);
        }

        /// <summary>
        /// Creates the ID once and reuses it afterwards. The GUID "N" format gives 32 hex digits
        /// without hyphens. Reading it back after the write confirms that it was stored; an empty
        /// result still throws a UserException with the try-again message.
        /// </summary>
        public async Task<string> GetDeviceID()
        {
            var id = await GetValueFromSecureStorage(SSKEY_DEVICEID);

            if (string.IsNullOrEmpty(id))
            {
                var deviceUUID = Guid.NewGuid().ToString("N");
                await AddValueToSecureStorage(SSKEY_DEVICEID, deviceUUID);
                id = await GetValueFromSecureStorage(SSKEY_DEVICEID);
            }

            if (string.IsNullOrEmpty(id))
            {
                throw new UserException(GlobalResource.Error_TryAgain);
            }

            return id;
        }

        /// <summary>
        /// A call through IToast defaults isShort to false, but a call made directly on this class
        /// defaults it to true, because C# takes default values from the compile-time type.
        /// </summary>
        public void ShowMessage(string message, bool isShort = true)
        {
            DependencyService.Get<IToast>().ShowMessage(message, isShort);
        }

        public async Task PlatformAlertAsync(string title, string message, string cancel)
        {
            // Needs Application.Current.MainPage to be set before it is called.
            await Current.MainPage.DisplayAlert(title, message, cancel);
        }

        public void RequestPermission()
        {
            DependencyService.Get<ILocationPermission>().RequestPermission();
        }

        public LocationPermissionStatuses GetPermissionStatus()
        {
            return DependencyService.Get<ILocationPermission>().GetPermissionStatus();
        }

        public virtual async Task<Location> GetGeoLocationAsync(GeolocationRequest request)
        {
            return await Geolocation.GetLocationAsync(request);
        }

        public virtual bool IsInternetConnectionAvailable()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// On Android, Denied, Restricted and NotDetermined all allow a prompt, and only Allowed
        /// does not. On iOS, only NotDetermined does. Any other platform never prompts.
        /// </summary>
        public bool CanPromptLocationPermission()
        {
            var permissionStatus = GetPermissionStatus();

            if (Device.RuntimePlatform == Device.Android)
            {
                return !(permissionStatus == LocationPermissionStatuses.Allowed);
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                return permissionStatus == LocationPermissionStatuses.NotDetermined;
            }

            return false;
        }

        public void SetCookieBannerExpiryDate()
        {
            // The stored expiry is six months from today's date, with no time of day.
            SetPreference(PKEY_COOKIEBANNEREXPIRYDATE, DateTime.Today.AddMonths(6));
        }

        public bool IsCookieBannerExpired()
        {
            // When no date has been saved, the MinValue default makes the banner count as expired.
            // Because the test is strictly less-than, the expiry day itself still counts as not
            // expired.
            var expiryDate = GetPreference(PKEY_COOKIEBANNEREXPIRYDATE, DateTime.MinValue);

            if (expiryDate < DateTime.Today)
            {
                return true;
            }

            return false;
        }

        protected virtual DateTime GetPreference(string key, DateTime defaultValue)
        {
            return Preferences.Get(key, defaultValue);
        }

        protected virtual void SetPreference(string key, DateTime value)
        {
            Preferences.Set(key, value);
        }

        #region Class
        public class LocationDetails
        {
            public double Longitude { get; set; }
            public double Latitude { get; set; }
            public double Accuracy { get; set; }
        }

        #endregion
    }
}
