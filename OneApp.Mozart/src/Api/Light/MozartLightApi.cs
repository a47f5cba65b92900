/*
 * Reads and updates the device's LED and logo-light settings. Each method passes one client call
 * to MozartRequestExecutor and names the result type explicitly. The set calls return the settings
 * response, not an empty response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Mozart.Api.Light;

internal class MozartLightApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartLightApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public Task<MozartResponse<IDictionary<string, MozartLedSettings>>> GetLEDSettingsAsync()
    {
        // With the type argument given, the response is typed as the IDictionary interface, keyed
        // by LED key.
        return _executor.Execute<IDictionary<string, MozartLedSettings>>(async api => await api.GetLedListAsync());
    }

    public Task<MozartResponse<MozartLedSettings>> SetLedSettingsAsync(string ledKey, MozartLedSettings ledSettings)
    {
        // ledKey is this method's first parameter but the client call's second argument.
        return _executor.Execute<MozartLedSettings>(api => api.SetLedSettingsAsync(ledSettings, ledKey));
    }

    public Task<MozartResponse<MozartLogoLightSettings>> SetLogoLightSettingAsync(MozartLogoLightSettings ledSettings)
    {
        return _executor.Execute<MozartLogoLightSettings>(api => api.SetLogolightSettingsAsync(ledSettings));
    }

    public Task<MozartResponse<MozartLogoLightSettings>> GetLogoLightSettingsAsync()
    {
        return _executor.Execute<MozartLogoLightSettings>(async api => await api.GetLogolightSettingsAsync());
    }
}
