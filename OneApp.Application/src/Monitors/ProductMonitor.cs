using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Monitors;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

// ReSharper disable once CheckNamespace
namespace OneApp.Application.Monitors
{
    /// <summary>
    /// Runs every registered monitor task in its own background loop while the app is in the
    /// foreground, stopping all of them when the app moves to the background.
    /// </summary>
    public class ProductMonitor : IProductMonitor
    {
        private readonly IApplicationEvents _applicationEvents;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductMonitor));

        private IProductList _productList;
        private CancellationTokenSource _monitorCancellationTokenSource;
        private readonly List<IProductMonitorTask> _tasks = new List<IProductMonitorTask>();
        private readonly TimeSpan _startupDelay = TimeSpan.FromSeconds(5);

        public bool IsStarted { get; private set; }

        public ProductMonitor(IProductMonitorTask[] tasks, IApplicationEvents applicationEvents)
        {
            _applicationEvents = applicationEvents;
            _tasks.AddRange(tasks);

            // The subscription is never removed, so this instance stays alive as long as the
            // application events object does.
            applicationEvents.StateChanged += ReactToApplicationStateChanged;
        }

        public void RegisterProductList(IProductList productList)
        {
            _productList = productList;
        }

        public void Start()
        {
            Start(false);
        }

        public void Stop()
        {
            if (!IsStarted)
            {
                return;
            }


            // Cancelling only signals the loops; they leave after the current run or delay ends,
            // so a quick restart can briefly overlap old and new loops.
            _monitorCancellationTokenSource?.Cancel();
            IsStarted = false;
        }

        private void Start(bool isResumeFromBackground)
        {
            if (_productList is null)
            {
                // Start does nothing until a product list has been registered, and a later
                // RegisterProductList does not start the tasks.
                return;
            }

            if (IsStarted)
            {
                return;
            }

            _monitorCancellationTokenSource = new CancellationTokenSource();
            IsStarted = true;

            foreach (var task in _tasks)
            {
                _logger.Debug(() => $"Starting monitor task: {task.GetType()}");
                BackgroundTask.RunNonBlocking(RunTaskLoopAsync(task, isResumeFromBackground, _monitorCancellationTokenSource.Token), exc =>
                {
                    _logger.Error(exc, $"Failed in running task {task.Name} in background");
                });
            }
        }

        private async Task RunTaskLoopAsync(IProductMonitorTask task, bool isResumeFromBackground,
            CancellationToken runToken)
        {
            // A separate token so the rerun callback can cut one delay short without stopping the
            // loop; it is replaced after each preempted delay.
            var delayPreemptTokenSource = new CancellationTokenSource();

            try
            {
                _logger.Debug(() => $"Starting product monitor task: {task.Name} on a frequency of {task.LoopTime}");

                if (!isResumeFromBackground) // Driven by UI, only wait on initial app start, not from resume
                {
                    // A preempt or stop during this startup wait ends up in the outer
                    // TaskCanceledException handler, which ends the loop for this task.
                    await Task.Delay(_startupDelay, delayPreemptTokenSource.Token);
                }

                if (task.StartupDelay > TimeSpan.Zero) // Driven by task, thus every time the timer is restarted
                {
                    // Run task after configured startup delay
                    await Task.Delay(task.StartupDelay, delayPreemptTokenSource.Token);
                }

                // Initialize with the delayToken cancellation function so that the task can preempt the delay
                // For example in case of a FindIp Mozart even it should force a rerun
                task.Initialize(_productList, () => Safe.Call(() =>
                {
                    delayPreemptTokenSource?.Cancel();
                    delayPreemptTokenSource?.Dispose();
                }));

                // Linking the run token makes Stop interrupt a pending LoopTime delay immediately
                // instead of waiting it out.
                runToken.Register(() => Safe.Call(() =>
                {
                    delayPreemptTokenSource?.Cancel();
                }));

                while (!runToken.IsCancellationRequested)
                {
                    var activeDelayToken = CancellationToken.None;
                    try
                    {
                        // The token is captured before the run so that a preempt during the run
                        // skips the following delay and reruns straight away.
                        activeDelayToken = delayPreemptTokenSource?.Token ?? CancellationToken.None;

                        // In the demo account the loop keeps cycling but never calls the task.
                        if (!_applicationEvents.IsSignedIntoDemoAccount)
                        {
                            //Run the task
                            await task.RunMonitorAsync(runToken);
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        // The task is cancelled and want with new run
                    }
                    catch (ObjectDisposedException)
                    {
                        // The reachability checker was disposed before we finished reading the availability results,
                        // typically because one of the products was removed.  Reading results from a task that fails
                        // with TaskCanceledException is pretty meaningless, so we'll just quietly take another pass.
                    }
                    catch (Exception exc) when (exc is not TaskCanceledException)
                    {
                        _logger.Info(exc, $"Running {task.Name} caused exception");
                    }

                    try
                    {
                        if (!runToken.IsCancellationRequested && !activeDelayToken.IsCancellationRequested)
                        {
                            await Task.Delay(task.LoopTime, activeDelayToken);
                        }
                    }
                    catch (ObjectDisposedException)
                    {
                        // There's a theoretical race condition in here where we might attempt to read the delay token
                        // after it's been disposed in particularly adverse conditions.  Either way, we can just move on.
                    }
                    catch (TaskCanceledException)
                    {
                        // Just need to understand the delay was preempted, and now re-run the task flow
                    }
                    finally
                    {
                        // A cancelled source cannot be reused, so a fresh one is made; the
                        // callback and run-token registrations still refer to the old source.
                        if (activeDelayToken.IsCancellationRequested)
                        {
                            delayPreemptTokenSource = new CancellationTokenSource();
                        }
                    }
                }
            }
            catch (TaskCanceledException)
            {
                // No need to handle this case
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Caught exception in running task {task.Name}");
            }
            finally
            {
                Safe.Call(() =>
                {
                    // Disposes only the latest source; earlier replaced sources are left to the
                    // garbage collector.
                    delayPreemptTokenSource?.Dispose();
                });
            }
        }

        private void ReactToApplicationStateChanged(object sender, ApplicationEventArgs e)
        {
            if (e.IsInBackground)
            {
                Stop();
                return;
            }

            Start(true);
        }
    }
}
