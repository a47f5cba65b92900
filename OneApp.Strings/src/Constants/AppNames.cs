/*
 * Holds local file names for the Android debug package and iOS bundle.
 */
namespace OneApp.Strings.Constants;

public static class AppNames
{
    public const string LocalOneAppAndroidApkFileName = "com.bang_allavel.OneApp.debug-Signed.apk";
    public const string LocalOneAppiOsBundleFileName = "BCMobileiOS.app";
}
