/*
 * Asynchronous token contract: authenticate by user name and password or by an external provider
 * token, check a token's validity as a four-way result, and revoke a token.
 */
using OneApp.Cloud.Models.Auth;
using OneApp.Core.Models.Accounts;
using System.Threading.Tasks;

namespace OneApp.Cloud
{
    public interface IOAuthTokenRequester
    {
        Task<AuthenticationResult> AuthenticateByUserNameAndPasswordAsync(string username, string password);

        Task<AuthenticationResult> AuthenticateByExternalProviderAsync(ExternalProviderToken token);

        Task<AccessTokenValidationResult> IsTokenValidAsync(string accessTokenToCheck);

        Task<bool> RevokeTokenAsync(string tokenToRevoke);
    }
}
