namespace OneApp.Logging
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Creates the loggers of the app and owns the log files they write.
    /// </summary>
    public interface IPlatformLoggerFactory
    {
        ILogger CreateLogger(string name);

        /// <summary>
        /// The log files, the current one first. With includeArchives false only the current file
        /// and the newest previous one are given.
        /// </summary>
        IEnumerable<LogFileInformation> GetLogFilePaths(bool includeArchives = true);

        void EnableTraceLoggingForLimitedTime(TimeSpan duration);

        void DeleteCurrentLogFile();
    }
}
