// Host stand-in for what the phone gives the time-clock app through its own IPlatformServices:
// device facts, the app data folder, secure storage and preferences (kept in a file there),
// network state and a GPS reading. The app's own logic stays in PlatformServices.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OneApp.Common;
using OneApp.Interfaces.Platform;
using Xamarin.Essentials;

namespace TimeClock.Host
{
    public class HostPlatformServices : PlatformServices, IPlatformServices
    {
        readonly string appDataDirectory;
        readonly string storeFile;
        readonly Dictionary<string, string> store;

        /// <summary>True while the "phone" has internet access.</summary>
        public bool NetworkAvailable { get; set; } = true;

        /// <summary>The GPS reading the phone gives, or null when it has none.</summary>
        public Location CurrentLocation { get; set; } = new Location(0, 0) { Accuracy = 10 };

        public HostPlatformServices(string appDataDirectory)
        {
            this.appDataDirectory = appDataDirectory;
            Directory.CreateDirectory(appDataDirectory);
            storeFile = Path.Combine(appDataDirectory, "device-storage.json");
            store = File.Exists(storeFile)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(storeFile))
                : new Dictionary<string, string>();
        }

        string IDeviceInfo.Model => "TimeClock.Host";
        string IDeviceInfo.Manufacturer => "Host";
        string IDeviceInfo.Name => Environment.MachineName;
        string IDeviceInfo.VersionString => Environment.OSVersion.Version.ToString();
        string IDeviceInfo.Platform => DevicePlatform.Android.ToString();
        string IDeviceInfo.Idiom => DeviceIdiom.Phone.ToString();
        DeviceType IDeviceInfo.DeviceType => DeviceType.Virtual;
        string IVersionTracking.CurrentVersion => typeof(OneApp.Views.App).Assembly.GetName().Version.ToString();

        public override string GetAppDataDirectory()
        {
            return appDataDirectory;
        }

        public override Task AddValueToSecureStorage(string key, string value)
        {
            Set(key, value);
            return Task.CompletedTask;
        }

        public override Task<string> GetValueFromSecureStorage(string key)
        {
            lock (store)
            {
                return Task.FromResult(store.TryGetValue(key, out var value) ? value : null);
            }
        }

        public override bool RemoveValueFromSecureStorage(string key)
        {
            lock (store)
            {
                var removed = store.Remove(key);
                Save();
                return removed;
            }
        }

        public override Task<Location> GetGeoLocationAsync(GeolocationRequest request)
        {
            return Task.FromResult(CurrentLocation);
        }

        public override bool IsInternetConnectionAvailable()
        {
            return NetworkAvailable;
        }

        protected override DateTime GetPreference(string key, DateTime defaultValue)
        {
            lock (store)
            {
                return store.TryGetValue("pref:" + key, out var value) ? DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : defaultValue;
            }
        }

        protected override void SetPreference(string key, DateTime value)
        {
            Set("pref:" + key, value.ToString("o", CultureInfo.InvariantCulture));
        }

        void Set(string key, string value)
        {
            lock (store)
            {
                store[key] = value;
                Save();
            }
        }

        void Save()
        {
            File.WriteAllText(storeFile, JsonConvert.SerializeObject(store));
        }
    }
}
