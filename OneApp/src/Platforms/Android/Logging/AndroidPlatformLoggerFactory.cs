/*
 * Android logger factory that passes the path to its base and enables both logcat output and file
 * logging.
 */
using OneApp.Logging;

namespace OneApp.Platforms.Android.Logging;

public class AndroidPlatformLoggerFactory : PlatformLoggerFactory
{
    public AndroidPlatformLoggerFactory(string absolutePath) : base(absolutePath)
    {
        SetupPlatformLogging(new AndroidLogTarget { Name = "AndroidLogTarget" });
        SetupFileLogging();
    }
}
