/*
 * Routes unhandled exceptions from the app domain and from unobserved tasks into one path. That
 * path logs them, passes them to CrashHandler.SaveCrash, and queues and flushes a crash analytics
 * event. Initialize must be called for either hook to take effect.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Logging;
using OneApp.Logging.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp
{
    public static class GlobalExceptionHandler
    {
        private static ILogger _logger = LoggerFactory.CreateLogger(nameof(GlobalExceptionHandler));

        public static void Initialize()
        {
            // Unhandled exceptions on any thread
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                // An exception object that is not an Exception is ignored.
                if (args.ExceptionObject is Exception e)
                {
                    HandleException(e);
                }
            };

            // Unobserved task exceptions (fire-and-forget async)
            TaskScheduler.UnobservedTaskException += (sender, args) =>
            {
                HandleException(args.Exception);
                args.SetObserved(); // prevent app termination
            };
        }

        private static void HandleException(Exception exception)
        {
            _logger?.Error(exception, exception.ToString());
            SaveCrash(exception);
        }

        private static void SaveCrash(Exception crashException)
        {
            // The logging, crash save and analytics calls run together inside Safe.Call. The
            // analytics manager is null-checked before use.
            Safe.Call(() =>
            {
                LoggerFactory.CreateLogger("App").Fatal(crashException,
                    $"Global terminating exception: {crashException.Message} stack {crashException.StackTrace?.Replace(Environment.NewLine, "|")}");
                CrashHandler.SaveCrash(crashException, "Unhandled appdomain exception");
                IAnalyticsManager analytics = ServiceHelper.GetService<IAnalyticsManager>();
                analytics?.Enqueue(new AnalyticsMessage(AnalyticTypes.Crash));
                analytics?.Flush();
            });

            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine("Unhandled Exception: " + crashException.Message);
                System.Diagnostics.Debugger.Break();
            }
            // Holds the failing thread for 500 ms before returning, after the flush has been
            // called.
            Thread.Sleep(500);
        }
    }
}
