namespace OneApp.Logging
{
    using System;

    /// <summary>
    /// An <see cref="ILogger"/> writing to one NLog logger.
    /// </summary>
    internal sealed class NLogLogger : ILogger
    {
        private readonly NLog.Logger _logger;

        public NLogLogger(NLog.Logger logger)
        {
            _logger = logger;
        }

        public bool IsDebugEnabled => _logger.IsDebugEnabled;

        public void Trace(Func<string> message)
        {
            if (_logger.IsTraceEnabled)
            {
                _logger.Trace(message());
            }
        }

        public void Debug(Func<string> message)
        {
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug(message());
            }
        }

        public void Debug(string message) => _logger.Debug(message);

        public void Info(string message) => _logger.Info(message);

        public void Info(Exception exception, string message) => _logger.Info(exception, message);

        public void Warn(string message) => _logger.Warn(message);

        public void Warn(Exception exception, string message, params object[] args) => _logger.Warn(exception, message, args);

        public void Error(string message) => _logger.Error(message);

        public void Error(Exception exception, string message) => _logger.Error(exception, message);

        public void Fatal(string message) => _logger.Fatal(message);

        public void Fatal(Exception exception, string message) => _logger.Fatal(exception, message);
    }
}
