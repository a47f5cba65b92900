/*
 * Passes calls straight through to the Wisa settings, status and pairing-reset endpoints. Each
 * method forwards one call to the shared executor and returns its response unchanged.
 */
using OneApp.Mozart.Api.Setup.Models;

namespace OneApp.Mozart.Api.Setup
{
    internal class MozartWisaApi
    {
         private readonly MozartRequestExecutor _executor;

        internal MozartWisaApi(MozartRequestExecutor executor)
        {
            _executor = executor;
        }

        public Task<MozartResponse<MozartWisaSettings>> GetWisaSettings()
        {
            return _executor.Execute<MozartWisaSettings>(api => api.GetWisaSettingsAsync());
        }

        /// <summary>
        /// The settings object is sent as given, and the reply carries no payload beyond the
        /// response itself.
        /// </summary>
        public Task<MozartEmptyResponse> SetWisaSettings(MozartWisaSettings wisaSettings)
        {
            return _executor.Execute(api => api.SetWisaSettingsAsync(wisaSettings));
        }

        public Task<MozartResponse<MozartWisaStatus>> GetWisaStatus()
        {
            return _executor.Execute<MozartWisaStatus>(api => api.GetWisaStatusAsync());
        }

        /// <summary>
        /// Unlike the setter, the pairing reset returns a MozartResult payload inside its response.
        /// </summary>
        public Task<MozartResponse<MozartResult>> ResetWisaPairing()
        {
            return _executor.Execute<MozartResult>(api => api.PostWisaResetpairingAsync());
        }
    }
}
