/*
 * Creates a platform logger factory rooted at the app's data directory, registers it with the
 * static LoggerFactory as a side effect, and returns the builder unchanged for chaining.
 */
using OneApp.Logging;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Storage;

namespace OneApp.Extensions
{
    public static class LoggingMauiAppBuilderExtensions
    {
        public static MauiAppBuilder ConfigureLogging(this MauiAppBuilder builder)
        {
            var loggerFactory = new PlatformLoggerFactory(FileSystem.Current.AppDataDirectory);
            LoggerFactory.ConfigureLogging(loggerFactory);

            return builder;
        }
    }
}
