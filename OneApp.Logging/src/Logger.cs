namespace OneApp.Logging
{
    using System;

    /// <summary>
    /// The logger <see cref="LoggerFactory"/> hands out: it forwards to a logger of the factory
    /// configured at the time of writing, made once per factory.
    /// </summary>
    internal sealed class Logger : ILogger
    {
        private readonly string _name;
        private Tuple<IPlatformLoggerFactory, ILogger> _current;

        public Logger(string name)
        {
            _name = name;
        }

        public bool IsDebugEnabled => Inner?.IsDebugEnabled ?? false;

        private ILogger Inner
        {
            get
            {
                var factory = LoggerFactory.PlatformLoggerFactory;
                if (factory == null)
                {
                    return null;
                }

                var current = _current;
                if (current == null || current.Item1 != factory)
                {
                    current = Tuple.Create(factory, factory.CreateLogger(_name));
                    _current = current;
                }

                return current.Item2;
            }
        }

        public void Trace(Func<string> message) => Inner?.Trace(message);

        public void Debug(Func<string> message) => Inner?.Debug(message);

        public void Debug(string message) => Inner?.Debug(message);

        public void Info(string message) => Inner?.Info(message);

        public void Info(Exception exception, string message) => Inner?.Info(exception, message);

        public void Warn(string message) => Inner?.Warn(message);

        public void Warn(Exception exception, string message, params object[] args) => Inner?.Warn(exception, message, args);

        public void Error(string message) => Inner?.Error(message);

        public void Error(Exception exception, string message) => Inner?.Error(exception, message);

        public void Fatal(string message) => Inner?.Fatal(message);

        public void Fatal(Exception exception, string message) => Inner?.Fatal(exception, message);
    }
}
