/*
 * Wraps a value that may still be computing as a ResultBlockWithException, which pairs a value
 * with an exception. Every constructor puts a block in Result at once and sets ValueTask. The
 * task-based constructors start with a placeholder block and let HandleTaskAsync replace Result
 * when the task settles; it catches every failure, so ValueTask itself completes normally.
 * FromTaskWithNullHandling and FromResultBlock map blocks from one value type to another,
 * UpdateWhenDone runs a callback once Result is final, and GetValue reads Result synchronously.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using OneApp.Logging;

namespace OneApp.Core.Models.Lazy;

public class LazyResultBlock<TValue>
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("LazyResultBlock");

    public LazyResultBlock(Task<TValue> task, TValue defaultValue = default)
    {
        if (task == null)
        {
            throw new ArgumentNullException(nameof(task));
        }

        // The placeholder must be set before HandleTaskAsync starts. For an already finished task,
        // HandleTaskAsync sets the real Result synchronously, and assigning the placeholder
        // afterwards would overwrite it.
        Result = new ResultBlockWithException<TValue>(new ArgumentNullException(), defaultValue);
        ValueTask = HandleTaskAsync(task);
    }

    /// <summary>
    /// Takes a task that already yields a block; that block becomes Result unchanged, whether it
    /// succeeded or failed.
    /// </summary>
    public LazyResultBlock(Task<ResultBlockWithException<TValue>> task)
    {
        if (task == null)
        {
            throw new ArgumentNullException(nameof(task));
        }

        Result = new ResultBlockWithException<TValue>(new ArgumentNullException(), default(TValue));
        ValueTask = HandleTaskAsync(task);
    }

    public LazyResultBlock(TValue value)
    {
        Result = new ResultBlockWithException<TValue>(value);
        ValueTask = Task.FromResult(Result);
    }

    /// <summary>
    /// Builds a failed block from a known exception; its ValueTask is already complete.
    /// </summary>
    public LazyResultBlock(Exception e)
    {
        Result = new ResultBlockWithException<TValue>(e, default(TValue));
        ValueTask = Task.FromResult(Result);
    }

    /// <summary>
    /// Builds a failed block with a generic exception, which FromTaskWithNullHandling uses when it
    /// gets a null task.
    /// </summary>
    public LazyResultBlock()
    {
        Result = new ResultBlockWithException<TValue>(new Exception(), default(TValue));
        ValueTask = Task.FromResult(Result);
    }

    public Task<ResultBlockWithException<TValue>> ValueTask { get; }

    public ResultBlockWithException<TValue> Result { get; private set; }


    /// <summary>
    /// Initialize LazyResultBlock from a task and convert the value of the task.
    /// Includes null-handling on the task itself.
    /// Usually this could be made as constructor, but the overload of task with defaultable value is confusing.
    /// Hence this static method.
    /// </summary>
    /// <param name="task"></param>
    /// <param name="convert"></param>
    /// <typeparam name="TOrigin"></typeparam>
    /// <returns></returns>
    public static LazyResultBlock<TValue> FromTaskWithNullHandling<TOrigin>(Task<ResultBlockWithException<TOrigin>> task,
                                                            Func<TOrigin, TValue> convert)
    {
        if (task == null)
        {
            return new LazyResultBlock<TValue>();
        }

        // A faulted or cancelled task is not unwrapped here, because reading its Result would
        // throw on the caller's thread.
        if (task.Status == TaskStatus.RanToCompletion)
        {
            // An already successfully finished task is unwrapped immediately instead of scheduling a
            // continuation.
            return FromResultBlock(task.Result, convert);
        }

        // Pending, faulted or cancelled tasks are mapped in a continuation. When the source
        // failed, completedTask.Result throws, the continuation faults, and HandleTaskAsync stores
        // that exception in Result.
        return new LazyResultBlock<TValue>(
            task.ContinueWith(completedTask => ResultBlockWithException<TValue>.FromResultBlock(completedTask.Result,
                                                                                                convert)));
    }

    public static LazyResultBlock<TValue> FromResultBlock<TOrigin>(ResultBlockWithException<TOrigin> resultBlock, Func<TOrigin, TValue> convert)
    {
        // On failure, convert is skipped and the source exception carries over with
        // default(TValue).
        if (resultBlock.IsSuccess)
        {
            return new LazyResultBlock<TValue>(convert(resultBlock.Value));
        }

        return new LazyResultBlock<TValue>(resultBlock.Exception);
    }

    public void UpdateWhenDone(Action<ResultBlockWithException<TValue>> action)
    {
        // A completed task runs the action at once on the caller's thread; otherwise the action
        // runs later in a continuation, on a thread that is not fixed.
        if (ValueTask.IsCompleted)
        {
            action.Invoke(Result);
        }
        else
        {
            ValueTask.ContinueWith(task =>
                                   {
                                       // Any exception on ValueTask is logged and marked handled,
                                       // so it does not surface as unobserved. IsCompleted is also
                                       // true for a faulted task, so the action still runs.
                                       task?.Exception?.Handle(x =>
                                                               {
                                                                   _logger.Error("Error running valuetask");                                                      
                                                                   return true;
                                                               });
                                       if (task?.IsCompleted == true)
                                       {
                                           // Uses Result rather than task.Result, so reading it
                                           // here never rethrows. HandleTaskAsync assigns Result
                                           // before its task completes.
                                           action.Invoke(Result);
                                       }
                                   }).ConfigureAwait(false);    
        }
    }

    public TValue GetValue()
    {
        // Never throws: it logs the ValueTask status and a stack trace, then returns whatever the
        // current block holds.
        if (!Result.IsSuccess)
        {
            Exception ex = new Exception($"State ({ValueTask.Status}) != Success. Type: {typeof(TValue)}\n{new StackTrace()}");
            _logger.Warn(ex, "Reading uninitialized value. Maybe this should be lazy from caller?");
        }
        return Result.Value;
    }

    private async Task<ResultBlockWithException<TValue>> HandleTaskAsync(Task<TValue> task)
    {
        try
        {
            TValue value = await task;
            Result = new ResultBlockWithException<TValue>(value);
        }
        catch (Exception e)
        {
            // Any failure, cancellation included, becomes a failed block holding the exception and
            // default(TValue).
            Result = new ResultBlockWithException<TValue>(exception: e, value: default(TValue));
        }

        return Result;
    }

    private async Task<ResultBlockWithException<TValue>> HandleTaskAsync(Task<ResultBlockWithException<TValue>> task)
    {
        try
        {
            // The incoming block is kept as is. Only an exception thrown by the task itself, such
            // as a faulted mapping continuation, becomes a new failed block.
            Result = await task;
        }
        catch (Exception e)
        {
            Result = new ResultBlockWithException<TValue>(exception: e, value: default(TValue));
        }

        return Result;
    }
}
