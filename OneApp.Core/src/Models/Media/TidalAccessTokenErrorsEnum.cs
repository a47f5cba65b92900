namespace OneApp.Core.Models.Media
{
    /// <summary>
    /// This is a list of Error Enums that Tidal Core Service would provide
    /// when attempting to fetch an Access Token.
    /// </summary>
    public enum TidalAccessTokenErrorsEnum
    {
        // Default
        UnknownError,

        // Tidal access tokens failed due to a communication error.
        CommunicationError,

        // Tidal access tokens failed due to an error with the Tidal authentication process.
        AuthenticationError,

        // Tidal access tokens failed due to missing account credentials.
        NoCredentialsError,

        // Tidal access tokens failed due to Tidal not being configured in the particular environment.
        NotConfiguredError
    }
}
