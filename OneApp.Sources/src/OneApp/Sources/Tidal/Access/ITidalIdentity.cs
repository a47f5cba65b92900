/*
 * Contract for Tidal sign-in: user details, sending an authentication result to the cloud, loading
 * the token with an optional forced cloud check, and signing out, with an event on sign-in
 * changes.
 */
using OneApp.Sources.Tidal.Entities.Authentication;
using System;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Access
{
    public interface ITidalIdentity
    {
        event EventHandler<bool> IsSignedIntoTidalChanged;

        string UserId { get; }

        string CountryCode { get; }

        bool HasValidAccessToken { get; }

        Task<bool> SendTidalAuthenticationToCloudAsync(TidalAuthResult authResult);

        Task<bool> IsAuthenticatedAsync();

        Task<string> TryLoadAccessTokenAsync(bool forceCheckFromCloud = false);

        Task<bool> SignOutAsync();
    }
}
