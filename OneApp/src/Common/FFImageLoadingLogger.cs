/*
 * Sends FFImageLoading errors to Logger.AddErrorLog, and so to App Center crash tracking, tagging
 * each with an FFImageLoading property; debug messages are dropped.
 */
using FFImageLoading.Helpers;
using System;

namespace OneApp.Common
{
    public class FFImageLoadingLogger : IMiniLogger
    {
        public void Debug(string message)
        {

        }

        public void Error(string errorMessage)
        {
            // Wraps the bare message in an exception, because error tracking needs one.
            Error(errorMessage, new Exception(errorMessage));
        }

        public void Error(string errorMessage, Exception ex)
        {
            Logger.AddErrorLog(ex, new System.Collections.Generic.Dictionary<string, string>
            {
                {"FFImageLoading", errorMessage}
            });
        }
    }
}
