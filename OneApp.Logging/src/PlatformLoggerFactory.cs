namespace OneApp.Logging
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using NLog.Config;
    using NLog.Targets;

    /// <summary>
    /// Writes the app's log lines through NLog to "OneApp.log" in the "logs" folder under the given
    /// path, keeping a few previous files. A platform may add its own target before the file one.
    /// Nothing is set up by the constructor: a factory created only to list the files writes none.
    /// </summary>
    public class PlatformLoggerFactory : IPlatformLoggerFactory
    {
        public const string CurrentLogFileName = "OneApp.log";

        /// <summary>
        /// Each entry starts with its date (two digits first) and has its level as one letter
        /// between spaces, which the log viewer splits and filters on.
        /// </summary>
        public const string LineLayout = "${date:format=yyyy-MM-dd HH\\:mm\\:ss.fff} ${level:format=FirstCharacter} ${logger}: ${message}${onexception:${newline}${exception:format=tostring}}";

        private const long MaxLogFileSize = 2 * 1024 * 1024;
        private const int MaxArchiveFiles = 4;

        private readonly NLog.LogFactory _logFactory = new();
        private readonly List<Target> _targets = new();
        private readonly object _sync = new();
        private NLog.LogLevel _minLevel = NLog.LogLevel.Debug;
        private Timer _traceTimer;

        public PlatformLoggerFactory(string absolutePath)
        {
            LogDirectory = Path.Combine(absolutePath, "logs");
        }

        public string LogDirectory { get; }

        public string CurrentLogFilePath => Path.Combine(LogDirectory, CurrentLogFileName);

        public ILogger CreateLogger(string name)
        {
            lock (_sync)
            {
                // Loggers created with no target set up write to the log file.
                if (_targets.Count == 0)
                {
                    AddTarget(CreateFileTarget());
                }
            }

            return new NLogLogger(_logFactory.GetLogger(name));
        }

        public IEnumerable<LogFileInformation> GetLogFilePaths(bool includeArchives = true)
        {
            if (!Directory.Exists(LogDirectory))
            {
                return Enumerable.Empty<LogFileInformation>();
            }

            _logFactory.Flush();
            var files = new DirectoryInfo(LogDirectory).GetFiles("*.log")
                .OrderBy(f => f.Name == CurrentLogFileName ? 0 : 1)
                .ThenByDescending(f => f.LastWriteTime)
                .Select(f => new LogFileInformation(f.FullName, f.LastWriteTime))
                .ToList();
            return includeArchives ? files : files.Take(2).ToList();
        }

        public void EnableTraceLoggingForLimitedTime(TimeSpan duration)
        {
            lock (_sync)
            {
                _traceTimer?.Dispose();
                SetMinLevel(NLog.LogLevel.Trace);
                _traceTimer = new Timer(_ => ResetMinLevel(), null, duration, Timeout.InfiniteTimeSpan);
            }
        }

        public void DeleteCurrentLogFile()
        {
            lock (_sync)
            {
                // The targets are closed so the file is not held open, then set up again.
                _logFactory.Flush();
                _logFactory.Configuration = null;
                if (File.Exists(CurrentLogFilePath))
                {
                    File.Delete(CurrentLogFilePath);
                }

                Apply();
            }
        }

        protected void SetupPlatformLogging(Target target)
        {
            lock (_sync)
            {
                AddTarget(target);
            }
        }

        protected void SetupFileLogging()
        {
            lock (_sync)
            {
                AddTarget(CreateFileTarget());
            }
        }

        private FileTarget CreateFileTarget()
        {
            return new FileTarget("FileTarget")
            {
                FileName = CurrentLogFilePath,
                Layout = LineLayout,
                ArchiveAboveSize = MaxLogFileSize,
                MaxArchiveFiles = MaxArchiveFiles,
            };
        }

        private void AddTarget(Target target)
        {
            _targets.Add(target);
            Apply();
        }

        private void Apply()
        {
            var configuration = new LoggingConfiguration(_logFactory);
            foreach (var target in _targets)
            {
                configuration.AddRule(_minLevel, NLog.LogLevel.Fatal, target, "*");
            }

            _logFactory.Configuration = configuration;
        }

        private void ResetMinLevel()
        {
            lock (_sync)
            {
                SetMinLevel(NLog.LogLevel.Debug);
            }
        }

        private void SetMinLevel(NLog.LogLevel level)
        {
            _minLevel = level;
            var configuration = _logFactory.Configuration;
            if (configuration == null)
            {
                return;
            }

            foreach (var rule in configuration.LoggingRules)
            {
                rule.SetLoggingLevels(level, NLog.LogLevel.Fatal);
            }

            _logFactory.ReconfigExistingLoggers();
        }
    }
}
