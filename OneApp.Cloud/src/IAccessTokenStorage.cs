using OneApp.Core.Models.Accounts;

namespace OneApp.Cloud
{
    /// <summary>
    /// Holds the signed-in user's access token and, separately, any impersonator session.
    /// </summary>
    public interface IAccessTokenStorage
    {
        string AccessToken { get; set; }

        string CurrentEmail { get; set; }

        /// <summary>
        /// Read-only here; set through SaveImpersonator and cleared through DeleteImpersonator.
        /// </summary>
        Impersonator Impersonator { get; }

        bool IsImpersonator { get; }

        bool IsSignedIn();

        bool DeleteAccessToken();

        /// <summary>
        /// Lets a caller check whether a token it holds is still the one stored, before acting on
        /// it.
        /// </summary>
        bool IsMatchingCurrentAccessToken(string accessTokenToCheck);

        /// <param name="response">Response from the oauth token request.</param>
        /// <param name="username">Seems to only be used for FB tokens that don't contain the user's email.</param>
        AuthenticationResult ProcessTokenResponse(IdentityModel.Client.TokenResponse response, string username);

        /// <summary>
        /// Process the incoming external provider sign in access token
        /// </summary>
        /// <returns>Was the credentials stored</returns>
        bool ProcessSocialSignIn(string accessToken);

        /// <summary>
        /// Stores the impersonator so IsImpersonator and Impersonator reflect it.
        /// </summary>
        void SaveImpersonator(Impersonator impersonator);

        void DeleteImpersonator();
    }
}
