/*
 * Holds a Tidal access token with its country, user, expiry time and an optional error value.
 */
using System;

namespace OneApp.Core.Models.Media;

public class TidalAccessToken
{
    public string AccessToken { get; set; }
    public string CountryCode { get; set; }
    public string UserId { get; set; }
    public DateTime Expiration { get; set; }
    public TidalAccessTokenErrorsEnum? Error { get; set; }
}
