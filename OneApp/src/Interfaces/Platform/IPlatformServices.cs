/*
 * Contracts that let shared code reach device facts, secure storage, toasts, location permission
 * and alerts. IPlatformServices combines them with device ID, geolocation, connectivity and cookie
 * banner members, and PlatformServices implements it.
 */
using OneApp.Common;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace OneApp.Interfaces.Platform
{
    public interface IPlatformServices : IXamarinEssentialsAPI,
        IVersionTracking, IDeviceInfo, IToast, ILocationPermission, IPlatformModalPopup
    {
        Task<string> GetDeviceID();
        Task<Location> GetGeoLocationAsync(GeolocationRequest request);
        bool IsInternetConnectionAvailable();
        bool IsCookieBannerExpired();
        void SetCookieBannerExpiryDate();
    }

    public interface IDeviceInfo
    {
        string Model { get; }
        string Manufacturer { get; }
        string Name { get; }
        string VersionString { get; }
        string Platform { get; }
        string Idiom { get; }
        DeviceType DeviceType { get; }
    }

    public interface IVersionTracking
    {
        string CurrentVersion { get; }
    }

    public interface IToast
    {
        /// <summary>
        /// Through this interface isShort defaults to false, while PlatformServices' own signature
        /// defaults it to true.
        /// </summary>
        void ShowMessage(string message, bool isShort = false);
    }

    public interface ILocationPermission
    {
        void RequestPermission();
        PlatformServices.LocationPermissionStatuses GetPermissionStatus();
    }

    /// <summary>
    /// The narrower contract that DBAccess takes to find the data directory and to read or store
    /// its database key.
    /// </summary>
    public interface IXamarinEssentialsAPI : IVersionTracking, IDeviceInfo
    {
        string GetAppDataDirectory();
        Task AddValueToSecureStorage(string key, string value);
        Task<string> GetValueFromSecureStorage(string key);
        bool RemoveValueFromSecureStorage(string key);
    }

    public interface IPlatformModalPopup
    {
        Task PlatformAlertAsync(string title, string message, string cancel);
    }
}
