/*
 * Contract for Deezer sign-in state: current user details, token retrieval, an authentication
 * check, sign-out and reset of cached state.
 */
using System.Threading.Tasks;

namespace OneApp.Sources.Deezer.Access
{
    public interface IDeezerIdentity
    {
        string UserId { get; }

        bool IsPremiumUser { get; }

        bool HasValidAccessToken { get; }

        Task<string> GetAccessTokenAsync();

        Task<bool> IsAuthenticatedAsync();

        void SignOut();

        void Reset(bool refreshToken = false);
    }
}
