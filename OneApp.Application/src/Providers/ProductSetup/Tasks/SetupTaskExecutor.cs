/*
 * Runs queued setup tasks one at a time, in the order added, and keeps a per-type cache of setup
 * parameters that tasks read through GetParameter. Before each task it checks the execution
 * context's skip and abort flags, so a task that sets one stops every task after it. A
 * SetupTaskException clears the queue, marks the context failed, records the failing task and
 * rethrows with the task's error message. Clear cancels the running task's token and empties both
 * the queue and the cache.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks
{
    public class SetupTaskExecutor : ISetupTaskExecutor
    {
        private readonly Dictionary<Type, ProductParameter> _parameterCache = new Dictionary<Type, ProductParameter>();
        private readonly Queue<ISetupTask> _executionQueue = new Queue<ISetupTask>();
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SetupTaskExecutor));
        private CancellationTokenSource _cancellationTokenSource;

        public SetupTaskExecutor()
        {
        }

        public ISetupTask FailingTask { get; set; }

        public bool IsAutomaticallyProceeding { get; set; }

        public MessageBlock CurrentMessage { get; set; }

        public void AddTask(ISetupTask setupTask)
        {
            _executionQueue.Enqueue(setupTask);
        }

        public void AddTasks(IEnumerable<ISetupTask> setupTasks)
        {
            _executionQueue.EnqueueMany(setupTasks);
        }

        public async Task ExecutePendingTasksAsync(SetupExecutionContext executionContext, SetupParameters progress)
        {
            while (_executionQueue.Count > 0)
            {
                // Checked before every dequeue, so a flag set by the previous task discards the
                // remaining tasks and the method returns normally.
                if (executionContext.SkipCurrentPhase || executionContext.AbortExecution || executionContext.SkipCurrentComponent)
                {
                    _executionQueue.Clear();
                    break;
                }

                var task = _executionQueue.Dequeue();

                try
                {
                    _logger.Trace(() => $"Executing setup task {task.GetType()}");

                    // A fresh source for each task lets Clear cancel only the task currently
                    // running.
                    _cancellationTokenSource = new CancellationTokenSource();
                    _cancellationTokenSource.Token.ThrowIfCancellationRequested();

                    await task.ExecuteAsync(progress, executionContext, _cancellationTokenSource.Token);
                    // The synchronous step runs after the asynchronous one completes, and is
                    // skipped if the asynchronous step throws.
                    task.Execute(progress, executionContext);
                }
                catch (ExcutingTaskCancelledException e)
                {
                    _logger.Warn(e, $"Executing task cancelled {task.GetType()}");
                    throw;
                }
                catch (SetupTaskException e)
                {
                    _logger.Warn(e, $"Setup failed while running task {task.GetType()}");

                    // Remaining tasks are dropped so nothing runs after a failed step; FailingTask
                    // lets callers see which task failed.
                    _executionQueue.Clear();
                    executionContext.ExecutionFailed = true;
                    FailingTask = task;

                    if (task.ErrorMessage != null)
                    {
                        // A task's ErrorMessage, when set, replaces any message already on the
                        // exception.
                        e.ErrorMessage = task.ErrorMessage;
                    }

                    throw;
                }
                catch (Exception e)
                {
                    // Other exceptions are logged and rethrown without clearing the queue or
                    // marking the context failed.
                    _logger.Warn(e, $"Exception while executing task {task.GetType()}");
                    throw;
                }
                finally
                {
                    _cancellationTokenSource = null;
                    // Runs on success and failure alike, so every dequeued task unsubscribes from
                    // app state changes.
                    task?.ExecutionFinished();
                }
            }
        }

        public void AddParameter(ProductParameter parameter)
        {
            var parameterType = parameter.GetType();
            // Keyed by runtime type, so adding another parameter of the same type replaces the
            // earlier one.
            _parameterCache[parameterType] = parameter;
        }

        public ProductParameter GetParameter(Type type)
        {
            if (_parameterCache.TryGetValue(type, out var productParamter))
            {
                return productParamter;
            }

            return null;
        }

        public void Clear()
        {
            if (_cancellationTokenSource != null)
            {
                _logger.Debug(() => $"Cancelled current setup");
                _cancellationTokenSource.Cancel();
            }

            _parameterCache.Clear();
            _executionQueue.Clear();
        }
    }
}
