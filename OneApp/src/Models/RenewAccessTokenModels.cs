/*
 * Token renewal: a refresh token and device ID go in, and a new access token with its expiry ticks
 * comes back.
 */
namespace OneApp.Models
{
    public class RenewAccessTokenRequestModel
    {
        public string RefreshToken { get; set; }
        public string DeviceID { get; set; }
    }

    public class RenewAccessTokenResponseModel
    {
        public string AccessToken { get; set; }
        public long AccessTokenExpirationTicks { get; set; }
    }
}
