/*
 * Runs queued BLE write actions one at a time on a background dequeuer and coalesces pending
 * writes of the same BaldwinWriteType. Only the newest queued action of a type runs, yet every
 * caller that queued one receives its result. Direct writes bypass the queue. PerformWrite
 * enqueues under an AsyncLock and awaits a completion source. The dequeuer takes items from the
 * front, runs each to completion, and on an empty queue clears _dequeuer so the next enqueue
 * starts a new one. Results travel as object and are cast back to TValue.
 */
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Ble.WriteQueue
{
    public class BleWriteQueue
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BleWriteQueue));
        private readonly AsyncLock _asyncLock = new();

        /// <summary>
        /// Each entry holds the write type, the wrapped action that signals completion sources, and
        /// those sources: its own plus any taken over from replaced entries.
        /// </summary>
        private readonly List<(BaldwinWriteType, Func<List<TaskCompletionSource<object>>, Task>, List<TaskCompletionSource<object>>)> _queue = new();
        /// <summary>
        /// Incremented atomically; it serves only to correlate the log lines of one write.
        /// </summary>
        private int _id;
        /// <summary>
        /// Non-null while a dequeue loop is running; it is read and written only under _asyncLock.
        /// </summary>
        private Thread? _dequeuer = null;

        internal async Task<BaldwinResponse<TValue>> PerformWrite<TValue>(BaldwinWriteType writeType, Func<Task<BaldwinResponse<TValue>>> action)
            where TValue : class
        {
            // Direct writes run at once, outside the queue and without coalescing.
            if (writeType == BaldwinWriteType.Direct)
            {
                return await action();
            }

            int id = Interlocked.Increment(ref _id);
            _logger.Debug(() => $"Q_start: {id}. [{writeType}] Queue: {_queue.Count}");
            // The outer await covers enqueuing under the lock. The inner await waits until this
            // action, or a newer same-type action that replaced it, has finished; its exception is
            // rethrown here.
            object result = await await EnqueueWrite(writeType, action, id);
            _logger.Debug(() => $"Q_end: {id}. Queue: {_queue.Count}");

            // A null result, or a result of another type, is logged and yields the default
            // response.
            if (result as TValue is { } tResult)
            {
                return new BaldwinResponse<TValue>(tResult);
            }
            else if (result == null)
            {
                _logger.Warn("Baldwin response result is null");
            }
            else
            {
                _logger.Warn($"Result ({result?.GetType()}) uncastable to ({typeof(TValue)}: '{result ?? string.Empty}'");
            }

            return default(BaldwinResponse<TValue>);
        }

        private async Task<Task<object>> EnqueueWrite<TValue>(BaldwinWriteType writeType, Func<Task<BaldwinResponse<TValue>>> action, int id) 
            where TValue : class
        {
            // Runs the action, then passes its Data or its exception to every collected source.
            // TrySet ignores sources that are already completed.
            async Task storeTask(List<TaskCompletionSource<object>> completionSources)
            {
                try
                {
                    _logger.Debug(() => "Q_run: " + id);
                    BaldwinResponse<TValue> result = await action();
                    SignalCompletionSources(completionSources, src => src.TrySetResult(result.Data));
                    _logger.Debug(() => "Q_done: " + id);
                }
                catch (Exception e)
                {
                    SignalCompletionSources(completionSources, src => src.TrySetException(e));
                }
            }

            using IDisposable? _ = await _asyncLock.LockAsync();
            TaskCompletionSource<object> completionSource = new();
            // For example, while the dequeuer is busy, writes A, B and C of one type arrive: B
            // absorbs A, then C absorbs B, giving [C, B, A]. The merged entry goes to the back,
            // behind other types queued since.
            List<TaskCompletionSource<object>> completionSources = new() { completionSource };

            // Remove all queued write tasks of the same type to limit the number of writes
            foreach ((BaldwinWriteType, Func<List<TaskCompletionSource<object>>, Task>, List<TaskCompletionSource<object>>) task in _queue.ToList().Where(item => item.Item1 == writeType))
            {
                // Copy the completion sources from the removed write task
                completionSources.AddRange(task.Item3);

                // The queued write tasks does not need to run any more, as the single task ensuring a proper latest state is queued
                _queue.Remove(task);
            }

            // Queue the write task
            _queue.Add((writeType, storeTask, completionSources));

            if (_dequeuer == null)
            {
                // Background, so it does not keep the process alive. Because Dequeue is async
                // void, this thread runs it only until its first await that does not complete
                // synchronously.
                _dequeuer = new Thread(Dequeue) { 
                    IsBackground = true,
                    Name = nameof(BleWriteQueue) + ".Dequeuer",
                };
                _dequeuer.Start();
            }

            // Only this caller's source is returned; the outer Task completes once the entry is
            // queued.
            return completionSource.Task;
        }

        private void SignalCompletionSources(List<TaskCompletionSource<object>> completionSources, Action<TaskCompletionSource<object>> action)
        {
            // Complete in reverse order to unlock the growing stack of awaiting writes from the innermost - as it makes sense
            completionSources.Reverse();
            // Reversing in place turns [C, B, A] into A, B, C, so the oldest caller is signaled
            // first.
            foreach (TaskCompletionSource<object> completionSource in completionSources)
            {
                action(completionSource);
            }
        }

        private async void Dequeue()
        {
            bool isRunning = true;
            while (isRunning)
            {
                Func<List<TaskCompletionSource<object>>, Task>? dequeuedTask = null; 
                List<TaskCompletionSource<object>>? dequeuedCompletionSources = null;

                using (IDisposable? _ = await _asyncLock.LockAsync())
                {
                    // Instead of continueously looping over an empty queue - stop this dequeuer and flag the _dequeuer as freed
                    if (!_queue.Any())
                    {
                        isRunning = false;
                        _dequeuer = null;
                        // The continue re-checks the loop condition, which is now false, so the
                        // loop ends after the lock is released.
                        continue;
                    }

                    (BaldwinWriteType, Func<List<TaskCompletionSource<object>>, Task>, List<TaskCompletionSource<object>>) item = _queue[0];
                    // FIFO take under the lock; the action runs outside it, so new writes can
                    // still be enqueued and coalesced meanwhile.
                    dequeuedTask = item.Item2;
                    dequeuedCompletionSources = item.Item3;
                    _queue.RemoveAt(0);
                }

                if (dequeuedTask != null && dequeuedCompletionSources != null)
                {
                    // Awaited before the next take, so queued writes never overlap. Action
                    // failures are caught inside storeTask, so the loop continues.
                    await dequeuedTask(dequeuedCompletionSources);
                }
            }
        }
    }
}
