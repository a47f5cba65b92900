using System.Diagnostics;
using OneApp.Logging;

namespace OneApp.Utilities.Debugging;

public static class DebuggingTools
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DebuggingTools));

    /// <summary>
    /// Logs the call stack from the method that calls this, to show who called that method.
    /// </summary>
    public static void LogStackTrace_WhoCalledMe()
    {
        _logger.Debug($"Called from:{Environment.NewLine}{new StackTrace(1, false)}");
    }
}
