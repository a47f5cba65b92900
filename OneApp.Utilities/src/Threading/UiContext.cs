namespace OneApp.Utilities.Threading;

/// <summary>
/// Class used for synchronizing with the UI thread
/// </summary>
public class UiContext
{
    /// <summary>
    /// A single shared instance behind the static helpers; it has to be initialized with the UI
    /// context before those helpers are used.
    /// </summary>
    private static UiContext _mainContext = new UiContext();

    public static SynchronizationContext? MainContext => _mainContext.Context;
    public static void Initialize(SynchronizationContext context) { _mainContext.Init(context); }
    public static T? InvokeOnMainThread<T>(Func<T?> func) { return _mainContext.Invoke(func); }
    public static void InvokeOnMainThread(Action action) { _mainContext.Invoke(action); }
    public static void FireAndForgetOnMainThread(Action action) { _mainContext.FireAndForget(action); }
    public static Task<TResult> InvokeOnMainThreadAsync<TResult>(Func<Task<TResult>> task) { return _mainContext.InvokeAsync(task); }
    public static Task InvokeOnMainThreadAsync(Func<Task> task) { return _mainContext.InvokeAsync(task); }

    /// <summary>
    /// Takes the context of the thread that runs the static initializer, which may be null; Init
    /// replaces it.
    /// </summary>
    private SynchronizationContext? Context { get; set; } = SynchronizationContext.Current;

    /// <summary>
    /// Initialize context with the given supplied instance.
    /// </summary>
    /// <param name="context">SynchronizationContext to operate dispatching method calls on</param>
    /// <exception cref="ArgumentNullException">When context is not set</exception>
    public void Init(SynchronizationContext? context)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
    }

    /// <summary>
    /// Call func on the main thread.
    /// If the current thread is already the main thread, result is returned immediately
    /// </summary>
    /// <typeparam name="T">result type</typeparam>
    /// <param name="func">function call</param>
    /// <returns>result of function call from main thread</returns>
    /// <exception cref="InvalidOperationException">When context is not set</exception>
    public T? Invoke<T>(Func<T?> func)
    {
        if (Context == null)
        {
            throw new InvalidOperationException($"{nameof(UiContext)} is not initialized.");
        }

        // Already on the UI context: runs inline, because Send from the UI thread to itself could
        // deadlock.
        if (Context == SynchronizationContext.Current)
        {
            return func();
        }

        T? result = default;
        // Send blocks the calling thread until func has finished on the UI thread; exceptions from
        // func come back to the caller.
        Context.Send(_ => { result = func(); }, null);

        return result;
    }

    /// <summary>
    /// Call action on the main thread.
    /// If the current thread is already the main thread, action is executed immediately
    /// </summary>
    /// <param name="action">Action to execute</param>
    /// <exception cref="InvalidOperationException">When context is not set</exception>
    public void Invoke(Action action)
    {
        if (Context == null)
        {
            throw new InvalidOperationException($"{nameof(UiContext)} is not initialized.");
        }

        if (Context == SynchronizationContext.Current)
        {
            action();
        }
        else
        {
            Context.Send(_ => { action?.Invoke(); }, null);
        }
    }

    /// <summary>
    /// Call action on the main thread.
    /// If the current thread is already the main thread, action is executed immediately
    /// This operation is executed asynchronously. Caller thread will not wait for outcome, and will not receive exceptions
    /// </summary>
    /// <param name="action">Action to execute</param>
    /// <exception cref="InvalidOperationException">When context is not set</exception>
    public void FireAndForget(Action action)
    {
        if (Context == null)
        {
            throw new InvalidOperationException($"{nameof(UiContext)} is not initialized.");
        }

        if (Context == SynchronizationContext.Current)
        {
            action();
        }
        else
        {
            // Post queues the action and returns at once; exceptions thrown by the action do not
            // reach the caller.
            Context.Post(_ => { action?.Invoke(); }, null);
        }
    }

    /// <summary>
    /// Call Task{T} on the main thread and get a awaitable task <see cref="Task{TResult}"/>
    /// </summary>
    /// <typeparam name="TResult">Return type of task</typeparam>
    /// <param name="task">Function to execute</param>
    /// <returns>awaitable task</returns>
    /// <exception cref="InvalidOperationException">When context is not set</exception>
    /// <exception cref="Exception">Exceptions thrown by function call on the main thread.</exception>
    public Task<TResult> InvokeAsync<TResult>(Func<Task<TResult>> task)
    {
        if (Context == null)
        {
            throw new InvalidOperationException($"{nameof(UiContext)} is not initialized.");
        }

        // The async lambda below becomes async void, so the completion source is the only way the
        // result or an exception gets back to the caller.
        var completionSource = new TaskCompletionSource<TResult>();
        Action func = async () =>
        {
            try
            {
                // TrySet is used so that setting an already completed source does not throw.
                completionSource.TrySetResult(await task());
            }
            catch (Exception ex)
            {
                completionSource.TrySetException(ex);
            }
        };
        if (Context == SynchronizationContext.Current)
        {
            // When already on the UI context, the task is started inline, so any code before its
            // first await runs before this method returns.
            func();
        }
        else
        {
            Context.Post(_ => func(), null);
        }

        return completionSource.Task;
    }

    /// <summary>
    /// Call Task on the main thread and get a awaitable task <see cref="Task"/>
    /// </summary>
    /// <param name="task">Function to execute</param>
    /// <returns>awaitable task</returns>
    /// <exception cref="InvalidOperationException">When context is not set</exception>
    /// <exception cref="Exception">Exceptions thrown by function call on the main thread.</exception>
    public Task InvokeAsync(Func<Task> task)
    {
        if (Context == null)
        {
            throw new InvalidOperationException($"{nameof(UiContext)} is not initialized.");
        }

        // The bool value is never read; it only marks completion.
        var completionSource = new TaskCompletionSource<bool>();
        Action func = async () =>
        {
            try
            {
                await task();
                completionSource.TrySetResult(true);
            }
            catch (Exception ex)
            {
                completionSource.TrySetException(ex);
            }
        };
        if (Context == SynchronizationContext.Current)
        {
            func();
        }
        else
        {
            Context.Post(_ => func(), null);
        }

        return completionSource.Task;
    }
}
