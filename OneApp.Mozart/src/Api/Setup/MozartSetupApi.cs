/*
 * Wraps product environment, user data upload consent, setup date-time and Spotify credential
 * calls. Each method passes a lambda to the shared executor, which supplies the client and returns
 * the task, handed back unawaited. Some methods are declared as plain Task, so callers can await
 * completion but get no typed response from them.
 */
using OneApp.Mozart.Api.Platform;

namespace OneApp.Mozart.Api.Setup;

internal class MozartSetupApi(MozartRequestExecutor executor)
{
    private readonly MozartRequestExecutor _executor = executor;


    /// <summary>
    /// GetProductEnvironmentV1
    /// </summary>
    public Task GetCurrentEnviroment()
    {
        return _executor.Execute(api => api.GetProductEnvironmentAsync());
    }

    /// <summary>
    /// SetProductEnvironmentV1
    /// </summary>
    public Task SetCurrentEnvironment(MozartProductEnvironmentEnvironment type)
    {
        return _executor.Execute(api => api.SetProductEnvironmentAsync(new MozartProductEnvironment
        {
            Environment = type
        }));
    }

    /// <summary>
    /// GetUserDataUploadAllowedV1()
    /// </summary>
    public Task<MozartResponse<MozartUserDataUpload>> GetTermsAndConditionsAsync()
    {
        return _executor.Execute(api => api.GetUserDataUploadAllowedAsync());
    }

    /// <summary>
    /// SetUserDataUploadAllowedV1()
    /// </summary>
    public Task<MozartResponse<MozartUserDataUpload>> UpdateTermsAndConditionsAsync()
    {
        // The body always sets Allowed to true and the caller passes no value, so this method can
        // only grant upload permission, never withdraw it.
        return _executor.Execute(api => api.SetUserDataUploadAllowedAsync(new MozartUserDataUpload {  Allowed = true }));
    }


    /// <summary>
    /// GetSetupDatetimeV1()
    /// </summary>
    public Task<MozartResponse<MozartProductDateTimeSetup>> GetProductDateTimeAsync()
    {
        return _executor.Execute(api => api.GetSetupDatetimeAsync());
    }

    /// <summary>
    /// ClearSpotifyCredentialsAsync()
    /// </summary>
    public Task ClearSpotifyCredentialsAsync()
    {
        return _executor.Execute(api => api.ClearSpotifyCredentialsAsync());
    }
}
