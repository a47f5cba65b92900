namespace OneApp.Utilities {

  public static class TaskUtil {

    /// <summary>
    /// Will always wait until the timeout, unless all tasks are completed before the timeout.
    /// </summary>
    public static async Task<TaskUtilResult> WhenAllOrTimeoutAsync<T>(TimeSpan timeout, params Task<T>[] taskList) {
      // The result reads the timeout task, not the WhenAny winner, so Timeout is reported if the
      // delay has also finished. A faulted task counts as finished, and its exception is not
      // rethrown here.
      Task timeoutTask = Task.Delay(timeout);
      Task finalTask = Task.WhenAll(taskList);
      await Task.WhenAny(timeoutTask, finalTask);
      return timeoutTask.IsCompleted ? TaskUtilResult.Timeout : TaskUtilResult.Success;
    }

    /// <summary>
    /// Will always wait until the timeout, unless all tasks are completed before the timeout.
    /// </summary>
    public static async Task<TaskUtilResult> WhenAllOrTimeoutAsync(TimeSpan timeout, params Task[] taskList) {
      Task timeoutTask = Task.Delay(timeout);
      Task finalTask = Task.WhenAll(taskList);
      await Task.WhenAny(timeoutTask, finalTask);
      return timeoutTask.IsCompleted ? TaskUtilResult.Timeout : TaskUtilResult.Success;
    }

    /// <summary>
    /// Will always wait until the timeout, unless any task is completed before the timeout.
    /// </summary>
    public static async Task<TaskUtilResult> WhenAnyOrTimeoutAsync(TimeSpan timeout, params Task[] taskList) {
      Task timeoutTask = Task.Delay(timeout);
      // Success means at least one task ended, whether it completed, faulted or was cancelled.
      Task finalTask = Task.WhenAny(taskList);
      await Task.WhenAny(timeoutTask, finalTask);
      return timeoutTask.IsCompleted ? TaskUtilResult.Timeout : TaskUtilResult.Success;
    }

    #region extensions

    /// <summary>
    /// On timeout, taskToRun keeps running and is not cancelled. If it faulted, reading Result
    /// throws an AggregateException.
    /// </summary>
    public static async Task<Threading.TaskResultBlock<T>> WaitWithTimeoutAsync<T>(this Task<T> taskToRun, TimeSpan timeout) {
      TimeSpan durationLeft = timeout;
      Task wrappingTask = Task.Delay(durationLeft);

      // will return the task that finished first either the wrapping or taskToRun
      Task completedTask = await Task.WhenAny(taskToRun, wrappingTask);

      // if the task to run is completed, return its result
      if (completedTask == taskToRun) {
        return new Threading.TaskResultBlock<T>(true, taskToRun.Result, false);
      } else {
        return new Threading.TaskResultBlock<T>(false, default, true);
      }
    }

    public static async Task ExecuteInParallelAsync<T>(this IEnumerable<T> collection, Func<T, Task> processFunction, int degreeOfParallelism = 4) {
      // Runs in fixed batches, and each batch must finish before the next starts. For example, 10
      // items with degree 4 run as batches of 4, 4 and 2. Count and Skip enumerate the source
      // again on every pass. degreeOfParallelism must be at least 1.
      for (int i = 0; i < collection.Count(); i += degreeOfParallelism) {
        await Task.WhenAll(collection.Skip(i).Take(degreeOfParallelism).Select(processFunction));
      }
    }

    /// <summary>
    /// This only limits how many tasks are awaited at once. Tasks that are already started keep
    /// running regardless of their batch.
    /// </summary>
    public static async Task ExecuteInParallelAsync(this IEnumerable<Task> collection, int degreeOfParallelism = 4) {
      collection = collection.ToList();
      for (int i = 0; i < collection.Count(); i += degreeOfParallelism) {
        await Task.WhenAll(collection.Skip(i).Take(degreeOfParallelism));
      }
    }

    #endregion

  }

}
