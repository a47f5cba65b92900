namespace OneApp.Logging
{
    using System.Collections.Concurrent;
    using System.Diagnostics;

    /// <summary>
    /// Named timings for performance tracing. The first mark of a name starts its clock; each mark
    /// logs the time since that start. Clear forgets a name, so its next mark starts again.
    /// </summary>
    public static class PerfTrace
    {
        private static readonly ILogger Log = LoggerFactory.CreateLogger(nameof(PerfTrace));
        private static readonly ConcurrentDictionary<string, Stopwatch> Clocks = new ConcurrentDictionary<string, Stopwatch>();

        public static void TimeMark(string name, string message = null)
        {
            var clock = Clocks.GetOrAdd(name, _ => Stopwatch.StartNew());
            Log.Debug($"{name}: {message ?? "mark"} at {clock.Elapsed.TotalSeconds:0.000} s");
        }

        /// <summary>
        /// Seconds since the first mark of the name; 0 when it has none.
        /// </summary>
        public static double Elapsed(string name)
        {
            return Clocks.TryGetValue(name, out var clock) ? clock.Elapsed.TotalSeconds : 0;
        }

        public static void Clear(string name)
        {
            Clocks.TryRemove(name, out _);
        }

        public static void Write(string message)
        {
            Log.Debug(message);
        }
    }
}
