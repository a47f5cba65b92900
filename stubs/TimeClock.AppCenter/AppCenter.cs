// Stand-in for Microsoft App Center's SDK (package Microsoft.AppCenter), an outside telemetry
// service that can't be had here: the members the time-clock app calls, plain, sending nothing.
using System;
using System.Diagnostics;

namespace Microsoft.AppCenter
{
    public enum LogLevel
    {
        Verbose, Debug, Info, Warn, Error, Assert, None
    }

    public static class AppCenter
    {
        public static LogLevel LogLevel { get; set; } = LogLevel.Assert;

        /// <summary>
        /// Always false: the stand-in reaches no App Center service, so the SDK never counts as
        /// configured (and callers skip what they would only read for it).
        /// </summary>
        public static bool Configured { get { return false; } }

        public static string AppSecret { get; private set; }

        public static string UserId { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            AppSecret = appSecret;
        }

        public static void SetUserId(string userId)
        {
            UserId = userId;
        }

        internal static void Write(string line)
        {
            if (AppSecret != null && LogLevel <= LogLevel.Info)
            {
                Trace.WriteLine("AppCenter: " + line);
            }
        }
    }
}
