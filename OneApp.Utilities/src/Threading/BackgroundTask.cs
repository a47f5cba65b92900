using OneApp.Core.Models;
using OneApp.Logging;

namespace OneApp.Utilities.Threading;

/// <summary>
/// Runs tasks without the caller awaiting them, so their failures are caught and handled instead
/// of being lost, and waits for tasks with a time limit.
/// </summary>
public static class BackgroundTask
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BackgroundTask));

    /// <summary>
    /// Lets the task run on; a failure is logged. A null task is ignored. The task is already
    /// running when it is handed in, so the flags shape how its end is handled:
    /// continueOnCapturedContext handles it on the caller's context; disableConcurrentExecution
    /// does so too, so the handling never runs beside the caller's own code; alwaysRun handles it
    /// off the caller's context, so it is done even when that context (the UI) is not running;
    /// abortOnFail hands the failure on after logging it (the returned task fails) instead of
    /// ending there. Otherwise the returned task never fails.
    /// </summary>
    public static async Task RunNonBlocking(this Task? task, bool continueOnCapturedContext = false, bool abortOnFail = false,
        bool alwaysRun = false, bool disableConcurrentExecution = false)
    {
        if (task is null)
        {
            return;
        }

        try
        {
            await task.ConfigureAwait(disableConcurrentExecution || (continueOnCapturedContext && !alwaysRun));
        }
        catch (Exception exception)
        {
            Safe.Call(() => _logger.Error(exception, "Background task failed"));
            if (abortOnFail)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Lets the task run on; a failure goes to the exception handler.
    /// </summary>
    public static async Task RunNonBlocking(this Task? task, Action<Exception> exceptionHandler, bool continueOnCapturedContext = false)
    {
        if (task is null)
        {
            return;
        }

        try
        {
            await task.ConfigureAwait(continueOnCapturedContext);
        }
        catch (Exception exception)
        {
            Safe.Call(() => exceptionHandler(exception));
        }
    }

    /// <summary>
    /// Starts the function and lets its task run on; a failure, also one thrown while starting,
    /// goes to the exception handler.
    /// </summary>
    public static Task RunNonBlocking(Func<Task> function, Action<Exception> exceptionHandler)
    {
        Task task;
        try
        {
            task = function();
        }
        catch (Exception exception)
        {
            Safe.Call(() => exceptionHandler(exception));
            return Task.CompletedTask;
        }

        return RunNonBlocking(task, exceptionHandler);
    }

    /// <summary>
    /// Waits for the task until the token is cancelled; a cancelled wait gives the default value and
    /// leaves the task running.
    /// </summary>
    public static async Task<T> WaitWithTimeoutAsync<T>(this Task<T> task, CancellationToken cancellationToken)
    {
        var completed = await Task.WhenAny(task, Task.Delay(Timeout.Infinite, cancellationToken));
        return completed == task ? await task : default;
    }

    /// <summary>
    /// Waits for the task at most the timeout. Succeeds with the task's result when it finished in
    /// time; a timeout or cancellation of the wait gives no success (DidTimeOut on a timeout). A
    /// failure of the task itself is thrown.
    /// </summary>
    public static async Task<TaskResultBlock<T>> WaitWithTimeoutAsync<T>(this Task<T> task, TimeSpan timeout, CancellationToken cancellationToken = default)
    {
        try
        {
            var result = await task.WaitAsync(timeout, cancellationToken).ConfigureAwait(false);
            return new TaskResultBlock<T>(true, result);
        }
        catch (TimeoutException)
        {
            return new TaskResultBlock<T>(false, default, true);
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            return new TaskResultBlock<T>(false, default);
        }
    }

    /// <summary>
    /// Waits for the task at most the timeout. True when it finished in time.
    /// </summary>
    public static async Task<bool> WaitWithTimeoutAsync(Task task, TimeSpan timeout, CancellationToken cancellationToken = default)
    {
        try
        {
            await task.WaitAsync(timeout, cancellationToken).ConfigureAwait(false);
            return true;
        }
        catch (TimeoutException)
        {
            return false;
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            return false;
        }
    }

    /// <summary>
    /// Waits for all the tasks. Succeeds when all did; otherwise carries the first failure.
    /// </summary>
    public static async Task<ResultBlockWithException<bool>> WhenAllWithErrorHandlingAsync(params Task[] tasks)
    {
        var all = Task.WhenAll(tasks);
        try
        {
            await all.ConfigureAwait(false);
            return new ResultBlockWithException<bool>(true);
        }
        catch (Exception exception)
        {
            return new ResultBlockWithException<bool>(all.Exception?.InnerException ?? exception, false);
        }
    }
}
