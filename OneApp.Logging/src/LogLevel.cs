namespace OneApp.Logging
{
    /// <summary>
    /// The severities a log line can have, lowest first.
    /// </summary>
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
