/*
 * Exposes the username of the first account for two streaming services, read from a wrapped
 * credential profile.
 */
using OneApp.Dratedex.Api.Device.Profiles.Credential;

namespace OneApp.Dratedex.Helpers.Security
{
    public class ProductCredentialsInfo
    {
        private readonly CredentialProfile _profile;

        internal ProductCredentialsInfo(CredentialProfile profile)
        {
            _profile = profile;
        }

        public string DeezerUserName
        {
            // Returns null rather than throwing when the profile, the service entry or its first
            // account is missing.
            get { return _profile?.Deezer?.FirstAccount()?.Username; }
        }

        public string TuneInUserName
        {
            get { return _profile?.TuneIn?.FirstAccount()?.Username; }
        }
    }
}
