/*
 * Combines version tracking and device info with an app-data directory lookup and async secure
 * key-value storage.
 */
namespace OneApp.Interfaces.Platform;

public interface IAppEssentialsAPI : IAppVersionTracking, IAppDeviceInfo
{
    string GetAppDataDirectory();
    Task AddValueToSecureStorage(string key, string value);
    Task<string?> GetValueFromSecureStorage(string key);
    bool RemoveValueFromSecureStorage(string key);
}
