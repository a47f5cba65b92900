/*
 * Wraps the device's UWB (ultra-wideband) session and setting endpoints, sending each request
 * through the shared executor with the caller's cancellation token. Session calls are keyed by a
 * mobile identifier or a numeric session id. The enable toggles wrap the bool in the matching
 * request object before sending it.
 */
namespace OneApp.Mozart.Api;

using Logging;

internal class MozartUwbApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartUwbApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }
    
    public Task<MozartEmptyResponse> InitUwbMobileSessionsAsync(string data, string mobileIdentifier, CancellationToken cancellationToken)
    {
        // The platform is always set to IOS here, whatever device the caller runs on; data is
        // passed through as the session's custom data.
        var body = new MozartUwbMobileSession { CustomData = data, Platform = MozartUwbMobileSessionPlatform.IOS };

        return _executor.Execute(api => api.PostMobileUwbSessionAsync(body, mobileIdentifier, cancellationToken));
    }
    
    public Task<MozartEmptyResponse> StopUwbMobileSessionsAsync(string mobileIdentifier, CancellationToken cancellationToken)
    {
        return _executor.Execute(api => api.DeleteMobileUwbSessionAsync(mobileIdentifier, cancellationToken));
    }

    public Task<MozartEmptyResponse> DeleteAllSessionsAsync(CancellationToken cancellationToken)
    {
        // A request body with All set to true is what asks the endpoint to remove every session at
        // once.
        var body = new MozartAllSessionsRequest { All = true };

        return _executor.Execute(api => api.DeleteAllSessionsAsync(body, cancellationToken));
    }

    public Task<MozartEmptyResponse> StopUwbSessionAsync(uint id, CancellationToken cancellationToken)
    {
        // The client call takes an int, so the unsigned id is cast before it is sent.
        return _executor.Execute(api => api.DeleteUwbSessionAsync((int)id, cancellationToken));
    }

    public Task<MozartResponse<MozartUwbAccessoryConfiguration>> GetConfigDataAsync(CancellationToken cancellationToken)
        => _executor.Execute(api => api.GetAccessoryConfigAsync(cancellationToken));

    public Task<MozartResponse<MozartUwbEnabled>> GetUwbEnabledAsync(CancellationToken cancellationToken)
        => _executor.Execute(api => api.GetUwbEnabledAsync(cancellationToken));

    /// <summary>
    /// Both setters build a fresh request object from the bool, so the device receives only the
    /// Enabled flag.
    /// </summary>
    public Task<MozartEmptyResponse> SetUwbEnabledAsync(bool enabled, CancellationToken cancellationToken)
        => _executor.Execute(api => api.SetUwbEnabledAsync(new MozartUwbEnabled { Enabled = enabled }, cancellationToken));
    
    public Task<MozartResponse<MozartUwbProximityPairingEnabled>> GetProximityPairingEnabledAsync(CancellationToken cancellationToken)
        => _executor.Execute(api => api.GetProximityPairingEnabledAsync(cancellationToken));
    
    public Task<MozartEmptyResponse> SetProximityPairingEnabledAsync(bool enabled, CancellationToken cancellationToken)
        => _executor.Execute(api => api.SetProximityPairingEnabledAsync(new MozartUwbProximityPairingEnabled { Enabled = enabled }, cancellationToken));
    
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartUwbApi));
}
