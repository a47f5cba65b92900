/*
 * Reads and writes projector mode settings and its on/off flag through the shared request
 * executor, which supplies the client each lambda calls. Every method awaits the executor's task
 * and returns its result, so failures surface where the caller awaits. The setters return an empty
 * response type with no payload.
 */
using OneApp.Mozart.Api.Sound;

namespace OneApp.Mozart.Api.Setup;

internal class MozartProjectorApi(MozartRequestExecutor executor)
{
    private readonly MozartRequestExecutor _executor = executor;


    /// <summary>
    /// GetProjectorModeSettingsAsync
    /// </summary>
    public async Task<MozartResponse<MozartProjectorSettings>> GetProjectorModeSettingsAsync()
    {
        return await _executor.Execute(api => api.GetProjectorModeSettingsAsync());
    }

    /// <summary>
    /// SetProjectorModeSettingsAsync
    /// </summary>
    public async Task<MozartEmptyResponse> SetProjectorModeSettingsAsync(MozartProjectorSettings settings)
    {
        return await _executor.Execute(api => api.SetProjectorModeSettingsAsync(settings));
    }

    /// <summary>
    /// GetProjectorModeEnableAsync
    /// </summary>
    public async Task<MozartResponse<MozartProjectorModeEnable>> GetProjectorModeEnabledAsync()
    {
        return await _executor.Execute(api => api.GetProjectorModeEnableAsync());
    }


    /// <summary>
    /// SetProjectorModeEnableAsync
    /// </summary>
    public async Task<MozartEmptyResponse> SetProjectorModeEnabledAsync(bool enabled)
    {
        // The caller's bool becomes the Enable field of a request object built anew on each call.
        return await _executor.Execute(api => api.SetProjectorModeEnableAsync(new MozartProjectorModeEnable { 
            Enable = enabled
        }));
    }
}
