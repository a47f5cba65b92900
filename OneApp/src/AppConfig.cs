/*
 * Compile-time constants for the REST API address and version, the App Center secret
 * Logger.Initialize passes, and the Brand property.
 */
namespace OneApp
{
    public static class AppConfig
    {
        public const string API_BASEURL =
            "https://api.clockwise.example/ServiceInternal/MobileApps/";

        public const string API_Version = "1.0.0";

        public const string SDK_SECRETKEY = "<APPCENTER_APP_SECRET>";

        public const string BRAND_NAME = "clockwise";

    }
}
