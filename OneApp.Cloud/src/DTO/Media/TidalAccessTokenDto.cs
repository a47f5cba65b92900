using System;

namespace OneApp.Cloud.DTO.Media;

/// <summary>
/// A TIDAL access token the cloud issues for the account (api/v1/authentication/accesstoken/tidal),
/// or the error that prevented it.
/// </summary>
internal class TidalAccessTokenDto
{
    public string AccessToken { get; set; }

    public string CountryCode { get; set; }

    public string UserId { get; set; }

    public DateTime Expiration { get; set; }

    public TidalAccessTokenErrorsEnumDto? Error { get; set; }
}
