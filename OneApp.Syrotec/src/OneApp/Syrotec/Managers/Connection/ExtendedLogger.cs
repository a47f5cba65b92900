/*
 * Wraps a named logger and adds a per-attempt trace. ResetState draws a fresh four-digit id and a
 * start time. Each UpdateState records a step name with its UTC time and logs it. StateInfo can
 * then be appended to later messages to tie them to one attempt.
 */
using OneApp.Logging;
using System;
using System.Diagnostics;

namespace OneApp.Syrotec.Managers.Connection;
public class ExtendedLogger
{
    private readonly ILogger _logger;
    private string _id = string.Empty;
    private string _state = string.Empty;
    private DateTime _stateTimestampInUtc;

    public ExtendedLogger(string loggerName)
    {
        _logger = LoggerFactory.CreateLogger(loggerName);
    }

    public DateTime StartedTimestampInUtc { get; private set; }


    public void Debug(string message)
    {
        _logger.Debug(() => message);
    }

    public void Info(string message)
    {
        _logger.Info(message);
    }

    public void Warn(string message)
    {
        _logger.Warn(message);
    }

    public void Error(Exception ex, string message)
    {
        _logger.Error(ex, message);
    }

    public void ResetState()
    {
        // NextInt64's upper bound is exclusive, so ids run from 1000 to 9998; until the first call
        // the id is the empty string.
        _id = new Random().NextInt64(1000, 9999).ToString();
        StartedTimestampInUtc = DateTime.UtcNow;
    }

    public void UpdateState(string state)
    {
        _state = state;
        _stateTimestampInUtc = DateTime.UtcNow;

        _logger.Info($"stateChange: {StateInfo}");
    }

    /// <summary>
    /// The timestamp is that of the last UpdateState, formatted as hours, minutes and seconds with
    /// no date; before any update it is the default DateTime.
    /// </summary>
    public string StateInfo => $"id={_id}, state={_state}, timeStamp={_stateTimestampInUtc:HH:mm:ss}";
}
