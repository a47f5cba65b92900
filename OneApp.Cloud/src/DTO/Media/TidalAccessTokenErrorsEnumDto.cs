/*
 * Error kinds for getting a Tidal access token; UnknownError is 0, the default.
 */
namespace OneApp.Cloud.DTO.Media
{
    internal enum TidalAccessTokenErrorsEnumDto
    {
        UnknownError,
        CommunicationError,
        AuthenticationError,
        NoCredentialsError,
        NotConfiguredError
    }
}
