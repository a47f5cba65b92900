namespace OneApp.Utilities.Threading;

public static class TaskWaitExtensions
{
    /// <summary>
    /// Waits for the task until the token is cancelled (a token with a timeout bounds the wait).
    /// Gives the task's result; a cancelled wait throws OperationCanceledException while the task
    /// itself keeps running.
    /// </summary>
    public static Task<T> WaitWithTimeoutAsync<T>(this Task<T> task, CancellationToken cancellationToken)
        => task.WaitAsync(cancellationToken);
}
