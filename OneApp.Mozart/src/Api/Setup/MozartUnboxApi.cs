/*
 * Covers Wi-Fi setup during unboxing: listing visible networks, sending credentials, and fetching
 * the provisioning public key. Each call goes straight through the shared request executor.
 */
using OneApp.Mozart.Api.Setup.Models;

namespace OneApp.Mozart.Api.Setup
{
    internal class MozartUnboxApi
    {
        private readonly MozartRequestExecutor _executor;

        internal MozartUnboxApi(MozartRequestExecutor executor)
        {
            _executor = executor;
        }

        public Task<MozartResponse<MozartWifiArray>> GetWifiListAsync()
        {
            return _executor.Execute<MozartWifiArray>(api => api.GetAvailableWifiNetworksAsync());
        }

        public Task<MozartResponse<MozartResult>> ConnectToWifiAsync(string ssid, string password)
        {
            // The SSID and password are packed into one credentials body and sent as a connect
            // attempt, and the outcome comes back as a MozartResult inside the response.
            var body = new MozartWifiCredentials
            {
                SSID = ssid,
                Password = password
            };

            return _executor.Execute<MozartResult>(api => api.PostConnectAttemptAsync(body));
        }

        public Task<MozartResponse<string>> GetPublicKeyAsync()
        {
            return _executor.Execute<string>(api => api.GetWifiProvisioningPublicKeyAsync());
        }
    }
}
