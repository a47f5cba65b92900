/*
 * Reads the device location and locale country, checks whether location is on, and can prompt when
 * it is off.
 */
using OneApp.Core.Models.DeviceInfo;

namespace OneApp.Application.Interfaces.Managers;

public interface IAppLocationManager : IDisposable
{
    Task<AppLocation?> GetCurrentLocationAsync();

    string GetLocaleCountry();

    bool IsLocationEnabled();

    Task<bool> PromptIfLocationIsOffAsync();
}
