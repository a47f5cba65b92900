using System.Diagnostics;
using System.Runtime.CompilerServices;
using OneApp.Logging;

namespace OneApp.Utilities;

/// <summary>
/// Stands in for members that a product or manager does not support: the call is logged as a
/// warning and the given (or default) result is returned. A caller name given as caller wins over
/// the member name the compiler fills in.
/// </summary>
public static class DebugTask
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DebugTask));

    public static void ShouldNotBeCalled(string? message = null, [CallerMemberName] string functionName = "", string? caller = null)
    {
        var name = string.IsNullOrEmpty(caller) ? functionName : caller;
        _logger.Warn($"{name} should not be called{(string.IsNullOrEmpty(message) ? string.Empty : ": " + message)}");
    }

    public static T ShouldNotBeCalledValue<T>(T result, string? message = null, [CallerMemberName] string functionName = "")
    {
        ShouldNotBeCalled(message, functionName);
        return result;
    }

    /// <summary>
    /// The caller is typed object so that a lone positional value goes to the generic overloads,
    /// which return it; only a named caller (or none) comes here.
    /// </summary>
    public static Task ShouldNotBeCalledAsync([CallerMemberName] object? caller = null)
    {
        ShouldNotBeCalled(null, caller?.ToString() ?? string.Empty);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Answers forceReturn (default when not given). The calling member is read from the stack.
    /// </summary>
    public static Task<T> ShouldNotBeCalledAsync<T>(T forceReturn = default!)
    {
        ShouldNotBeCalled(null, new StackFrame(1, false).GetMethod()?.Name ?? string.Empty);
        return Task.FromResult(forceReturn);
    }

    public static Task<T> ShouldNotBeCalledAsync<T>(this T result, string? message = null, [CallerMemberName] string functionName = "", string? caller = null)
    {
        ShouldNotBeCalled(message, functionName, caller);
        return Task.FromResult(result);
    }
}
