namespace OneApp.Logging
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The app-wide entry to logging. Loggers may be created before <see cref="ConfigureLogging"/>
    /// runs (static fields): they write to whichever factory is configured when they log, and
    /// drop lines while none is.
    /// </summary>
    public static class LoggerFactory
    {
        private static volatile IPlatformLoggerFactory _platformLoggerFactory;

        public static IPlatformLoggerFactory PlatformLoggerFactory => _platformLoggerFactory;

        public static void ConfigureLogging(IPlatformLoggerFactory platformLoggerFactory)
        {
            _platformLoggerFactory = platformLoggerFactory;
        }

        public static ILogger CreateLogger(string name)
        {
            return new Logger(name);
        }

        public static IEnumerable<LogFileInformation> GetLogFilePaths(bool includeArchives = true)
        {
            return _platformLoggerFactory?.GetLogFilePaths(includeArchives) ?? Enumerable.Empty<LogFileInformation>();
        }
    }
}
