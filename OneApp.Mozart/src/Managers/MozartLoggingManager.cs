/*
 * Implements the product logging interface, where only manual log upload reaches the device; the
 * anonymous reporting and debug logging settings log a warning and report false without calling
 * the API.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Mozart.Api;

namespace OneApp.Mozart.Managers;

internal class MozartLoggingManager : IProductLoggingManager
{
    private static readonly ILogger _log = LoggerFactory.CreateLogger("MozartLoggingManager");
    private readonly MozartLoggingApi _mozartApiLoggingApi;

    public MozartLoggingManager(MozartLoggingApi mozartApiLoggingApi)
    {
        _mozartApiLoggingApi = mozartApiLoggingApi;
    }

    public Task<bool> SetAutomaticAnonymousLogReportingAsync(bool enabled)
    {
        _log.Warn("Mozart does not support anonymous log reporting");
        return Task.FromResult(false);
    }


    public Task<bool> SetDebugLoggingAsync(bool enabled)
    {
        _log.Warn("Mozart does not support setting debug logging");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Returns true as soon as StartUpload completes, without waiting for the upload itself to
    /// finish.
    /// </summary>
    public async Task<bool> StartManualLogUploadAsync(string sessionKey, string comments = null,
        TimeSpan? waitForCompletionTimeout = null)
    {
        try
        {
            // A null comment is sent as an empty string.
            await _mozartApiLoggingApi.StartUpload(sessionKey, comments ?? String.Empty);
            _log.Info("Mozart log upload started, will not wait for completion");
            return true;
        }
        catch (Exception e)
        {
            _log.Warn($"Failed to start upload of logs for session: {sessionKey}. Error message: {e.Message}");
            return false;
        }
    }
}
