namespace OneApp.Logging.Extensions
{
    using System;
    using System.Linq;

    public static class ExceptionExtensions
    {
        /// <summary>
        /// The exception's stack trace without the frames and markers the await machinery adds,
        /// so only the app's own calls remain. Empty when the exception was never thrown.
        /// </summary>
        public static string ToAsyncStackTrace(this Exception exception)
        {
            if (string.IsNullOrEmpty(exception.StackTrace))
            {
                return string.Empty;
            }

            var lines = exception.StackTrace
                .Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(line => !IsAsyncMachinery(line.Trim()));
            return string.Join(Environment.NewLine, lines);
        }

        private static bool IsAsyncMachinery(string line)
        {
            return line.StartsWith("--- End of stack trace from previous location", StringComparison.Ordinal)
                || line.StartsWith("at System.Runtime.CompilerServices.", StringComparison.Ordinal)
                || line.StartsWith("at System.Runtime.ExceptionServices.", StringComparison.Ordinal)
                || line.StartsWith("at System.Threading.ExecutionContext.", StringComparison.Ordinal)
                || line.StartsWith("at System.Threading.Tasks.", StringComparison.Ordinal);
        }
    }
}
