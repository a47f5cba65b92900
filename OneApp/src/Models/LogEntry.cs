/*
 * A single log record holding a level, a UTC timestamp, a message, and nested device and exception
 * details, with every optional value prefilled with the text "null".
 */
using System.ComponentModel.DataAnnotations;

namespace OneApp.Models;

public class LogEntry
{
    private const string defaultValue = "null";

    [Required]
    public DateTime LogDate { get; set; }
    [Required]
    public string LogLevel { get; set; }
    public string? LogMessage { get; set; }
    public LogDetails LogDetail { get; set; }
    public ExceptionDetails ExceptionDetail { get; set; }

    public LogEntry(string logLevel, string? logMessage = null)
    {
        LogLevel = logLevel;
        // The timestamp is set here in UTC when the entry is constructed.
        LogDate = DateTime.UtcNow;
        // A null or empty message both become the literal text "null", so new
        // LogEntry(LogLevels.Info, "") stores "null".
        LogMessage = string.IsNullOrEmpty(logMessage) ? defaultValue : logMessage;

        LogDetail = new LogDetails()
        {
            DeviceID = defaultValue,
            DeviceModel = defaultValue,
            DevicePlatform = defaultValue,
            DeviceIdiom = defaultValue,
            AppVersion = defaultValue,
            DeviceOSVersion = defaultValue,
        };

        ExceptionDetail = new ExceptionDetails
        {
            Type = defaultValue,
            Message = defaultValue,
            ClassName = defaultValue,
            MethodName = defaultValue,
            FullExceptionDetail = defaultValue,
        };
    }

    /// <summary>
    /// String constants meant for the logLevel argument, although the constructor accepts any
    /// string.
    /// </summary>
    public class LogLevels
    {
        public const string Info = "INFO";
        public const string Warn = "WARN";
        public const string Error = "ERROR";
    }
}
