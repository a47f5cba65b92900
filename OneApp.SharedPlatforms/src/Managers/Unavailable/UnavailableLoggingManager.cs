/*
 * Placeholder for logging: anonymous reporting, debug logging and manual upload each pass false to
 * DebugTask.ShouldNotBeCalledAsync, ignoring the flag, session key, comments and timeout.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableLoggingManager : IProductLoggingManager
{
    public Task<bool> SetAutomaticAnonymousLogReportingAsync(bool enabled)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetDebugLoggingAsync(bool enabled)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> StartManualLogUploadAsync(string sessionKey, string? comments = null, TimeSpan? waitForCompletionTimeout = null)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
