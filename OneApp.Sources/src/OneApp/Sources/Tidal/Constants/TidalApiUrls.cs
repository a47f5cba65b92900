namespace OneApp.Sources.Tidal.Constants;

public static class TidalApiUrls
{
    /// <summary>
    /// The page where the user signs in to TIDAL; the sign-in provider appends the query. Set from
    /// outside through the environment variable ONEAPP_TIDAL_LOGIN_URL.
    /// </summary>
    public static readonly string LoginBaseUrl = OneApp.Configuration.CloudConfigurationBase.Setting("ONEAPP_TIDAL_LOGIN_URL", "https://login.tidal.com/authorize");
}
