namespace OneApp.Logging
{
    using System;

    /// <summary>
    /// A named logger. Trace and debug texts are given as functions, so they are only built when
    /// that level is written.
    /// </summary>
    public interface ILogger
    {
        bool IsDebugEnabled { get; }

        void Trace(Func<string> message);

        void Debug(Func<string> message);

        void Debug(string message);

        void Info(string message);

        void Info(Exception exception, string message);

        void Warn(string message);

        void Warn(Exception exception, string message, params object[] args);

        void Error(string message);

        void Error(Exception exception, string message);

        void Fatal(string message);

        void Fatal(Exception exception, string message);
    }
}
