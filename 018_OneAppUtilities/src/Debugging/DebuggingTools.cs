using System.Diagnostics;
using System.Runtime.CompilerServices;
using OneApp.Logging;

namespace OneApp.Utilities.Debugging;

/// <summary>
/// Helpers for following the flow of the app in its log while debugging.
/// </summary>
public static class DebuggingTools
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DebuggingTools));

    /// <summary>
    /// Writes the calling member and the stack above it to the debug log, so the log shows who
    /// triggered it.
    /// </summary>
    public static void LogStackTrace_WhoCalledMe([CallerMemberName] string caller = "")
    {
        _logger.Debug(() => $"{caller} called from:{Environment.NewLine}{new StackTrace(1, false)}");
    }
}
