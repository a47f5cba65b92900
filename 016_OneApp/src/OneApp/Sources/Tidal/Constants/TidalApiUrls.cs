namespace OneApp.Sources.Tidal.Constants;

public static class TidalApiUrls
{
    /// <summary>
    /// The page where the user signs in to TIDAL; the sign-in provider appends the query.
    /// </summary>
    public const string LoginBaseUrl = "https://login.tidal.com/authorize";
}
