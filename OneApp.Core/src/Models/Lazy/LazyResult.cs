/*
 * Wraps a value that may still be computing. When its task finishes, the outcome is copied into
 * Value and State, and ValueTask lets callers await it. GetValue reads synchronously and only
 * warns when the value is not ready or failed, handing back whatever Value holds.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using OneApp.Logging;

namespace OneApp.Core.Models.Lazy
{
    public class LazyResult<TValue>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("LazyResult");

        /// <summary>
        /// Until the task succeeds, GetValue returns defaultValue. For example, with a pending task
        /// and a default of 5, GetValue logs a warning and returns 5.
        /// </summary>
        public LazyResult(Task<TValue> task, TValue defaultValue)
        {
            // The default is set first: a task that has already completed is handled at once
            // and its value must not be overwritten.
            Value = defaultValue;
            ValueTask = HandleTaskAsync(task);
        }

        /// <summary>
        /// Without a default, Value stays default(TValue) until the task succeeds, and State keeps
        /// its default enum value until the task settles.
        /// </summary>
        public LazyResult(Task<TValue> task)
        {
            ValueTask = HandleTaskAsync(task);
        }

        public LazyResult(TValue value)
        {
            ValueTask = Task.FromResult(value);
            Value = value;
            State = LazyResultState.Success;
        }

        /// <summary>
        /// Represents a missing source, as FromTask produces for a null task. ValueTask is never
        /// assigned here, so callers must check State before awaiting it.
        /// </summary>
        public LazyResult()
        {
            State = LazyResultState.Failed;
        }

        public Task<TValue> ValueTask { get; }

        public LazyResultState State { get; private set; }

        private TValue Value { get; set; }

        /// <summary>
        /// A successfully completed task is converted at once; a faulted or cancelled one goes
        /// through the continuation below.
        /// </summary>
        public static LazyResult<TValue> FromTask<TOrigin>(Task<TOrigin> task, Func<TOrigin, TValue> convert)
        {
            if (task == null)
            {
                return new LazyResult<TValue>();
            }

            if (task.Status == TaskStatus.RanToCompletion)
            {
                return new LazyResult<TValue>(convert(task.Result));
            }

            // If the task faults or is cancelled, reading completedTask.Result throws, so the
            // continuation faults and HandleTaskAsync records Failed without calling convert.
            return new LazyResult<TValue>(task.ContinueWith(completedTask => convert(completedTask.Result)));
        }

        public TValue GetValue()
        {
            // Reading never throws: it logs a warning with the current stack trace and still
            // returns Value.
            if (State != LazyResultState.Success)
            {
                Exception ex = new Exception($"State ({State}) != Success. Type: {typeof(TValue)}\n{new StackTrace()}");
                _logger.Warn(ex, "Reading uninitialized value. Maybe this should be lazy from caller?");
            }
            return Value;
        }

        private async Task<TValue> HandleTaskAsync(Task<TValue> task)
        {
            try
            {
                // Awaiting rethrows the task's exception, cancellation included, which lands in
                // the catch below.
                TValue value = await task;
                Value = value;
                State = LazyResultState.Success;
                return value;
            }
            catch (Exception)
            {
                // The exception is swallowed, so ValueTask never faults. It completes with
                // default(TValue), and Value keeps whatever it held before.
                State = LazyResultState.Failed;
            }

            return default;
        }
    }
}
