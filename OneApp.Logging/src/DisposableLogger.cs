namespace OneApp.Logging
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides logging capabilities for applications by writing log entries to a designated sink.
    /// </summary>
    public abstract class DisposableLogger : IDisposable

    {
        /// <summary>
        /// Bag storing log entries with their timestamps.
        /// </summary>
        private readonly ConcurrentBag<(DateTime, string)> _logLines = new();

        /// <summary>
        /// Finalizes an instance of the <see cref="DisposableLogger"/> class.
        /// </summary>
        ~DisposableLogger()
        {
            // Runs only when Dispose was never called; the log bag may already be finalized, so
            // nothing is flushed here.
            Dispose(false);
        }

        /// <summary>
        /// Gets a value indicating the separator between log entry parts.
        /// </summary>
        public virtual string Seperator => ";";

        /// <summary>
        /// Gets log lines formatted with timestamp prefix.
        /// </summary>
        /// <returns>A sequence of formatted log line strings.</returns>
        public IEnumerable<string> LogLines => _logLines.OrderBy(x => x.Item1).Select(CreateLogLine);

        /// <summary>
        /// Releases unmanaged resources and (optionally) managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running the stop and flush a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Writes a log entry combining multiple string parts with a separator.
        /// </summary>
        /// <param name="value">The log value parts to combine.</param>
        public virtual void WriteLog(params string[] value)
        {
            // Uses local time. Entries are ordered only when read, since the bag keeps no order.
            // No parts give an empty entry, and a null array throws.
            _logLines.Add((DateTime.Now, string.Join(Seperator, value)));
        }

        /// <summary>
        /// Releases unmanaged and (optionally) managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The returned task is not awaited here.
            if (disposing)
            {
                StopLogAsync();
            }
        }

        /// <summary>
        /// Stops logging by flushing the remaining log entries.
        /// </summary>
        /// <returns>The task returned by the flush.</returns>
        protected virtual Task StopLogAsync()
        {
            return FlushLogAsync();
        }

        /// <summary>
        /// Clears the pending log entries.
        /// </summary>
        /// <returns>A completed task.</returns>
        protected virtual Task FlushLogAsync()
        {
            // Entries are dropped, not written, so an override that outputs them must do so before
            // calling this.
            _logLines.Clear();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Create log line from a log entry.
        /// </summary>
        /// <param name="entry">The log entry.</param>
        /// <returns>The log line (Date, LogString).</returns>
        protected virtual string CreateLogLine((DateTime Datetime, string LogString) entry)
        {
            // Parts "a" and "b" with ";" give a line ending ";a;b" after the 24-hour, millisecond
            // timestamp.
            return $"{entry.Datetime:yyyy.MM.dd-HH:mm:ss.fff}{Seperator}{entry.LogString}";
        }
    }
}
