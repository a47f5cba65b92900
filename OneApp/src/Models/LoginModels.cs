/*
 * Request and response bodies for login, logout and reauthentication. The login and
 * reauthentication requests both carry MobileAppUserDeviceInfoModel. Both responses return an
 * access token, and a refresh token, each expiring at a long tick count, as UserAuth stores them.
 */
namespace OneApp.Models
{
    public class LoginRequestModel
    {
        public string CustomerAlias { get; set; }
        public string LoginID { get; set; }
        public string Password { get; set; }
        public MobileAppUserDeviceInfoModel MobileAppUserDeviceInfo { get; set; }
    }

    public class LoginResponseModel
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public long AccessTokenExpirationTicks { get; set; }
        public long RefreshTokenExpirationTicks { get; set; }
        public string UserIdentifier { get; set; }
    }

    public class LogoutRequestModel
    {
        public string DeviceID { get; set; }
    }

    public class ReauthenticateRequestModel
    {
        /// <summary>
        /// Reauthentication sends the password with the current refresh token, where login sends
        /// the customer alias and login ID instead.
        /// </summary>
        public string Password { get; set; }
        public string RefreshToken { get; set; }
        public MobileAppUserDeviceInfoModel MobileAppUserDeviceInfo { get; set; }
    }

    public class ReauthenticateResponseModel
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public long AccessTokenExpirationTicks { get; set; }
        public long RefreshTokenExpirationTicks { get; set; }
    }
}
