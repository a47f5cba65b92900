/*
 * Gives cast terms-of-service, cast version and usage-report settings as one-line calls that each
 * pass a lambda to the shared request executor. The executor supplies the client object the lambda
 * calls and returns the response task, which is handed straight back without awaiting. No state is
 * kept besides the executor, and no call depends on another.
 */
using OneApp.Mozart.Api.Sound;
using OneApp.Mozart.Api.Platform;

namespace OneApp.Mozart.Api.Setup;

internal class MozartCastApi(MozartRequestExecutor executor)
{
    private readonly MozartRequestExecutor _executor = executor;



    /// <summary>
    /// GetChromecastTosAsync()
    /// </summary>
    public Task<MozartResponse<MozartCastTosAcceptanceState>> GetCastAcceptanceState()
    {
        return _executor.Execute(api => api.GetCastTosAcceptedAsync());
    }

    /// <summary>
    /// SetChromecastTosAsync()
    /// </summary>
    public Task<MozartResponse<MozartResult>> SetCastTosAccepted()
    {
        return _executor.Execute(api => api.SetCastTosAcceptedAsync());
    }




    /// <summary>
    /// GetChromecastVersionAsync()
    /// </summary>
    public Task<MozartResponse<MozartCastVersion>> GetCastVersion()
    {
        return _executor.Execute(api => api.GetCastVersionAsync());
    }




    /// <summary>
    /// GetUsageReportEnabledAsync()
    /// </summary>
    public Task<MozartResponse<MozartUsageReportEnabled>> GetUsageReportState()
    {
        return _executor.Execute(api => api.GetUsageReportEnabledAsync());
    }

    /// <summary>
    /// SetUsageReportEnabledAsync()
    /// </summary>
    public Task<MozartResponse<MozartUsageReportEnabled>> SetUsageReportState(bool enabled)
    {
        // A new body is built for each call, carrying only the caller's flag, and the response is
        // typed with the same settings type as this request body.
        return _executor.Execute(api => api.SetUsageReportEnabledAsync(new MozartUsageReportEnabled { 
            Enabled = enabled
        }));
    }

}
