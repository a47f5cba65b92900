/*
 * Holds a Deezer access token in memory and answers token and sign-in questions from that string
 * alone; user id and premium status are fixed values. SetAccessToken keeps the raw string and a
 * completed task wrapping it in step, so GetAccessTokenAsync hands back the same finished task
 * until the token is next set.
 */
using System;
using System.Threading.Tasks;

namespace OneApp.Sources.Deezer.Access
{
    public class DeezerIdentity : IDeezerIdentity
    {
        private string _accessToken;

        public DeezerIdentity()
            : this(null, null)
        {
            Unfinished.Tidal.FUTURE("Clean this up... is only used on place, and most of it is obsolete...");
        }

        /// <summary>
        /// Starts as a completed task of null, so awaiting GetAccessTokenAsync before any token is
        /// set yields null instead of failing.
        /// </summary>
        private Task<string> _accessTokenTask = Task.FromResult<string>(null);

        public DeezerIdentity(string accessToken, DateTime? expiresAt = null)
        {
            SetAccessToken(accessToken);
            ExpiresAt = expiresAt;
        }

        public DateTime? ExpiresAt { get; set; }

        public string UserId => null;

        public bool IsPremiumUser => false;

        public bool HasValidAccessToken => !string.IsNullOrEmpty(_accessToken);

        public void SetAccessToken(string token)
        {
            _accessToken = token;
            _accessTokenTask = Task.FromResult(token);
        }

        public Task<string> GetAccessTokenAsync()
        {
            return _accessTokenTask;
        }

        public Task<bool> IsAuthenticatedAsync()
        {
            return Task.FromResult(!string.IsNullOrEmpty(_accessToken));
        }

        public void SignOut()
        {
            // Sign-out stores an empty string and Reset stores null; both make HasValidAccessToken
            // and IsAuthenticatedAsync report false.
            SetAccessToken(string.Empty);
        }

        public override string ToString()
        {
            return _accessToken;
        }

        public void Reset(bool refreshToken = false)
        {
            SetAccessToken(null);
        }
    }
}
