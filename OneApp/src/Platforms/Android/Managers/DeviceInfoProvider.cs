using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Managers;
using OneApp.Core.Models;
using Build = global::Android.OS.Build;

namespace OneApp.Platforms.Android.Managers;

/// <summary>
/// The phone's and the app's details: the device from Android's build information, the app's
/// versions from the app package, and an id made once per installation and kept in the
/// preferences.
/// </summary>
public class DeviceInfoProvider : IDeviceInfoProvider
{
    private const string DeviceIdKey = "DeviceInfoProvider.DeviceId";

    private readonly IAppConfiguration _appConfiguration;
    private readonly Lazy<string> _deviceId;

    public DeviceInfoProvider(IAppConfiguration appConfiguration)
    {
        _appConfiguration = appConfiguration;
        _deviceId = new Lazy<string>(ReadOrCreateDeviceId);
    }

    public string VersionNumber => AppInfo.Current.VersionString;

    public string BuildVersionNumber => AppInfo.Current.BuildString;

    /// <summary>
    /// The build channel, e.g. Live or Nightly.
    /// </summary>
    public string Release => StaticBuildTypeManager.CurrentBuildType.ToString();

    public string DeviceId => _deviceId.Value;

    public string AppTypeNumber => AppInfo.Current.PackageName;

    public string OS => "Android";

    public string OSVersion => Build.VERSION.Release;

    public string Manufacturer => Build.Manufacturer;

    public string Model => Build.Model;

    public string Name => Build.Device;

    public Version Version => AppInfo.Current.Version;

    public AppEnvironment Environment => _appConfiguration.AppEnvironment;

    public string GetDeviceInfoAsString()
    {
        return $"App version: {VersionNumber} ({BuildVersionNumber}) {Release}{System.Environment.NewLine}" +
               $"Environment: {Environment}{System.Environment.NewLine}" +
               $"Device: {Manufacturer} {Model} ({Name}){System.Environment.NewLine}" +
               $"OS: {OS} {OSVersion}{System.Environment.NewLine}" +
               $"Device id: {DeviceId}";
    }

    private static string ReadOrCreateDeviceId()
    {
        string deviceId = Preferences.Default.Get(DeviceIdKey, (string)null);
        if (string.IsNullOrEmpty(deviceId))
        {
            deviceId = Guid.NewGuid().ToString();
            Preferences.Default.Set(DeviceIdKey, deviceId);
        }

        return deviceId;
    }
}
