/*
 * Reads and writes the device's Powerlink settings, each as one call through the shared executor.
 * The setter sends the caller's settings object as given, and the getter returns the executor's
 * response unchanged.
 */
namespace OneApp.Mozart.Api.Source;

internal class MozartPowerlinkApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartPowerlinkApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }
    
    /// <summary>
    /// Gets the current powerlink settings
    /// </summary>
    public Task<MozartResponse<MozartPowerLinkSettings>> GetPowerlinkSettings()
    {
        return _executor.Execute(api => api.GetPowerlinkSettingsAsync());
    }
    
    /// <summary>
    /// Sets the powerlink settings
    /// </summary>
    public Task<MozartEmptyResponse> SetPowerlinkSettings(MozartPowerLinkSettings mozartPowerLinkSettings)
    {
        return _executor.Execute(api => api.SetPowerlinkSettingsAsync(mozartPowerLinkSettings));
    }
}
