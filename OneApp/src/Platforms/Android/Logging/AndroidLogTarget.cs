/*
 * Sends NLog events to Android logcat, using the logger name as the tag. Write renders the message
 * and maps the NLog level to a logcat priority. It then prefixes the message with the priority
 * name in upper case and appends the exception message and stack trace on separate lines.
 */
using Android.Util;
using NLog.Layouts;
using NLog.Targets;

namespace OneApp.Platforms.Android.Logging;

/// <summary>
/// A target that will write logging to the Android logging service.
/// </summary>
public class AndroidLogTarget : TargetWithLayout
{
    protected override void InitializeTarget()
    {
        base.InitializeTarget();

        // Setting the layout after base initialization replaces any configured layout, so only the
        // bare message is rendered.
        Layout = "${message}";
    }

    protected override void Write(NLog.LogEventInfo logEvent)
    {
        string? logMessage = Layout.Render(logEvent);
        LogPriority logLevel = GetLogLevel(logEvent.Level);
        // For example, LogLevel.Trace maps to Verbose, so the line starts with "VERBOSE: ".
        var level = logLevel.ToString().ToUpper();
        var exceptionValue = string.Empty;
        if (logEvent.Exception != null)
        {
            exceptionValue = "\n" + logEvent.Exception.Message;
            if (logEvent.Exception.StackTrace != null)
            {
                exceptionValue += "\n" + logEvent.Exception.StackTrace;
            }
        }

        Log.WriteLine(logLevel, logEvent.LoggerName, $"{level}: {logMessage}{exceptionValue}");
    }

    private static LogPriority GetLogLevel(NLog.LogLevel level)
    {
        if (level == NLog.LogLevel.Trace)
        {
            return LogPriority.Verbose;
        }

        if (level == NLog.LogLevel.Debug)
        {
            return LogPriority.Debug;
        }

        if (level == NLog.LogLevel.Info)
        {
            return LogPriority.Info;
        }

        if (level == NLog.LogLevel.Warn)
        {
            return LogPriority.Warn;
        }

        if (level == NLog.LogLevel.Error)
        {
            return LogPriority.Error;
        }

        if (level == NLog.LogLevel.Fatal)
        {
            // Fatal maps to Assert, the highest logcat priority.
            return LogPriority.Assert;
        }

        // Any level not matched above, such as Off, is written at Warn.
        return LogPriority.Warn;
    }
}
