/*
 * Reports a crash to Sentry at once and keeps a JSON copy on disk that is written to the log on a
 * later run. The static SaveCrash resolves an instance from ServiceHelper, sends the exception and
 * writes the report, and it does nothing in debug builds. SendSavedCrash later reads the file,
 * deletes it and logs the report at Fatal level. UpdateScope tags later Sentry events with a user
 * id.
 */
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Logging;
using OneApp.Logging.Extensions;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.IO;
using OneApp.Utilities.Threading;
using Sentry;
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace OneApp
{
    public class CrashHandler
    {
        /// <summary>
        /// Fixed name, so the file holds one report and FindAndSendLastCrashAsync reads back a
        /// single CrashReport.
        /// </summary>
        internal const string CrashFileName = "OneAppCrash.json";

        private readonly ISystemClock _systemClock;
        private readonly IFileSystem _fileSystem;
        private readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CrashHandler));
        private readonly IDeviceInfoProvider _deviceInfoProvider;

        private class CrashReport
        {
            public string Message { get; set; } = string.Empty;
            public string Version { get; set; } = string.Empty;
            public string StackTrace { get; set; } = string.Empty;
            public string ExceptionMessage { get; set; } = string.Empty;
            public string InnerException { get; set; } = string.Empty;
            public DateTime Registered { get; set; }

            /// <summary>
            /// Flattens the report to one line: each newline becomes '|', so a trace 'at A' newline
            /// 'at B' logs as 'at A|at B'. The date prints as day-month-year with 24-hour time.
            /// </summary>
            public string ToLogString()
            {
                return ($"[Registered {Registered:dd-MM-yyyy HH:mm:ss}], Version:{Version}, Message:'{Message}' ExceptionMessage:'{ExceptionMessage}' StackTrace:{StackTrace} Inner:{InnerException}").Replace(Environment.NewLine, "|");
            }
        }

        public CrashHandler(IFileSystem fileSystem, ISystemClock systemClock, IDeviceInfoProvider deviceInfoProvider)
        {
            _systemClock = systemClock.ThrowIfParameterIsNull(nameof(systemClock));
            _fileSystem = fileSystem.ThrowIfParameterIsNull(nameof(fileSystem));
            _deviceInfoProvider = deviceInfoProvider.ThrowIfParameterIsNull(nameof(deviceInfoProvider));
        }

        public static void UpdateScope(string userId)
        {
            // A null id leaves the Sentry scope as it was.
            if (userId == null)
            {
                return;
            }

            SentrySdk.ConfigureScope(scope =>
            {
                scope.User.Id = userId;
            });
        }

        public static void SaveCrash(Exception exc, string message)
        {
            // Debug builds neither send to Sentry nor write the file.
            if (StaticBuildTypeManager.CurrentBuildType == BuildTypes.DEBUG)
            {
                return;
            }

            Safe.Call(() =>
            {
                // Send to sentry
                SentrySdk.CaptureException(exc);

                CrashHandler crash = ServiceHelper.GetService<CrashHandler>();
                crash.SaveCrashToFileSystem(exc, message);
            });
        }

        public static void SendSavedCrash()
        {
            Safe.Call(() =>
            {
                CrashHandler crash = ServiceHelper.GetService<CrashHandler>();
                BackgroundTask.RunNonBlocking(crash.FindAndSendLastCrashAsync());
            });
        }

        public void SaveCrashToFileSystem(Exception exc, string message)
        {
            // Version joins build number and release with a dash, so 412 and 3 give '412-3'. A
            // missing inner exception is recorded as '(none)' rather than left empty.
            var report = new CrashReport
            {
                Version = _deviceInfoProvider.BuildVersionNumber + "-" + _deviceInfoProvider.Release,
                ExceptionMessage = exc.Message,
                Message = message,
                Registered = _systemClock.Now,
                StackTrace = exc.ToAsyncStackTrace(),
                InnerException = exc.InnerException?.ToAsyncStackTrace() ?? "(none)"
            };
            _logger.Info("Saving crash report to disk for later sending");
            _fileSystem.SaveTextToFile(CrashFileName, JsonSerializer.Serialize(report));
            // Checks the file afterwards only to log whether the write left it on disk.
            bool isStored = _fileSystem.FileExists(CrashFileName);
            _logger.Info($"Saved crash report to disk for later sending: {isStored}");
        }

        public async Task FindAndSendLastCrashAsync()
        {
            if (_fileSystem.FileExists(CrashFileName))
            {
                string text = await _fileSystem.ReadTextFromFileAsync(CrashFileName);

                // Deleted before parsing, so a report that fails to deserialize or log is not read
                // again on the next start.
                _fileSystem.DeleteFileIfExists(CrashFileName);
                _logger.Info("Read crash report from disk, removing file to avoid resending");

                if (!string.IsNullOrEmpty(text))
                {
                    CrashReport? report = JsonSerializer.Deserialize<CrashReport>(text);
                    // Deserialize returns null for the JSON literal null, which is skipped.
                    if (report != null)
                    {
                        _logger.Info($"Sending off previous crash report from {report.Registered}");
                        _logger.Fatal(report.ToLogString());
                    }
                }
            }
        }
    }
}
