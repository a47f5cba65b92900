using System.Diagnostics;

namespace OneApp.Utilities.Threading;

/// <summary>
/// Safe enables executing method calls without impact on the caller
/// </summary>
public static class Safe
{
    /// <summary>
    /// Calls a Action and catches all exceptions, allowing you specify an exception callback
    /// The overloaded methode CallAsync(Action) should be used for running Tasks that should be awaited.
    /// </summary>
    /// <param name="actionToCall">Delegate to be called</param>
    /// <param name="exceptionCallback">Exception callback to be called when an exception occurs</param>
    public static void Call(Action actionToCall, Action<Exception>? exceptionCallback = null)
    {
        // Any exception from the delegate is swallowed here, so the caller never sees it.
        try
        {
            actionToCall();
        }
        catch (Exception exc)
        {
            BreakIfDebugging();
            // Routed through Call again so that an exception thrown by the callback is also
            // swallowed.
            Call(() => exceptionCallback?.Invoke(exc)); // In case of failing notification
        }
    }

    /// <summary>
    /// Calls a Func&lt;Task&gt; and catches all exceptions, allowing you specify an exception callback
    /// </summary>
    /// <param name="functionToCall">Delegate to be called</param>
    /// <param name="exceptionCallback">Exception callback to be called when an exception occurs</param>
    public static Task CallAsync(Func<Task> functionToCall, Action<Exception>? exceptionCallback = null)
    {
        try
        {
            // Only exceptions thrown while the Task is being created are caught here; a fault
            // inside the returned Task still reaches whoever awaits it.
            return functionToCall();
        }
        catch (Exception exc)
        {
            BreakIfDebugging();
            try
            {
                exceptionCallback?.Invoke(exc);
            }
            catch { } // best effort approach
        }

        // When creation throws, an already completed task is returned, so callers can always await
        // the result.
        return Task.FromResult(0);
    }

    /// <summary>
    /// Calls a Func&lt;Task&lt;T&gt;&gt; and catches all exceptions, allowing you specify an exception callback
    /// </summary>
    /// <param name="functionToCall">Delegate to be called</param>
    /// <param name="exceptionCallback">Exception callback to be called when an exception occurs</param>
    public static async Task<T?> CallAsync<T>(Func<Task<T>> functionToCall, Action<Exception>? exceptionCallback = null)
    {
        // The delegate is awaited here, so faults inside the Task are caught as well as
        // synchronous throws.
        try
        {
            // rethrow within Task should be caught also in this method
            return await functionToCall();
        }
        catch (Exception exc)
        {
            BreakIfDebugging();
            try
            {
                exceptionCallback?.Invoke(exc);
            }
            catch { } // best effort approach
        }

        // On failure the result is default(T), for example null or 0, so callers cannot tell a
        // failure from a real default result.
        return default;
    }

    /// <summary>
    /// Breaks when debugging to trace unhandled exceptions within extension methods
    /// </summary>
    public static void BreakIfDebugging()
    {
        // Tries to break when debugging, this is done to find exception in Safe-calls
        if (Debugger.IsAttached)
        {
            // Has an effect only when a debugger is attached; otherwise the method does nothing.
            Debugger.Break();
        }
    }
}
