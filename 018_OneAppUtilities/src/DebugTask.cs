using System.Runtime.CompilerServices;
using OneApp.Logging;

namespace OneApp.Utilities;

/// <summary>
/// Stands in for members that a product or manager does not support: the call is logged as a
/// warning and the given (or default) result is returned.
/// </summary>
public static class DebugTask
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DebugTask));

    public static void ShouldNotBeCalled(string? message = null, [CallerMemberName] string functionName = "")
    {
        _logger.Warn($"{functionName} should not be called{(string.IsNullOrEmpty(message) ? string.Empty : ": " + message)}");
    }

    public static T ShouldNotBeCalledValue<T>(T result, string? message = null, [CallerMemberName] string functionName = "")
    {
        ShouldNotBeCalled(message, functionName);
        return result;
    }

    public static Task ShouldNotBeCalledAsync(string? message = null, [CallerMemberName] string functionName = "")
    {
        ShouldNotBeCalled(message, functionName);
        return Task.CompletedTask;
    }

    public static Task<T> ShouldNotBeCalledAsync<T>()
    {
        ShouldNotBeCalled(null, string.Empty);
        return Task.FromResult<T>(default!);
    }

    public static Task<T> ShouldNotBeCalledAsync<T>(this T result, string? message = null, [CallerMemberName] string functionName = "")
    {
        ShouldNotBeCalled(message, functionName);
        return Task.FromResult(result);
    }
}
