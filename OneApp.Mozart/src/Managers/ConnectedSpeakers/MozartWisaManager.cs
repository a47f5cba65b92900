/*
 * Implements the product WiSA manager by calling the Mozart WiSA API and translating between its
 * models and the app's WiSA models. Each method awaits one API call. When that call fails, the
 * method logs a warning and returns null or false, so callers must check the result.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Wisa;
using OneApp.Logging;
using OneApp.Mozart.Api.Setup;
using System;
using System.Threading.Tasks;

namespace OneApp.Mozart.Managers.ConnectedSpeakers
{
    internal class MozartWisaManager : IProductWisaManager
    {
        /// <summary>
        /// One logger is shared by all instances of the manager.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartWisaManager));
        private MozartWisaApi _wisaApi;

        public MozartWisaManager(MozartWisaApi wisaApi)
        {
            _wisaApi = wisaApi;
        }

        public async Task<WisaSettings> GetWisaSettingsAsync()
        {
            var settingsResponse = await _wisaApi.GetWisaSettings();
            // A successful response without a result is treated as a failure as well.
            if (!settingsResponse.IsSuccessful || settingsResponse.Result == null)
            {
                _logger.Warn("Failed getting Wisa status");
                return null;
            }
            return new WisaSettings(settingsResponse.Result.AutoSelectSource, settingsResponse.Result.Disabled);
        }

        public async Task<bool> SetWisaSettingAsync(WisaSettings wisaSettings)
        {
            // Only AutoSelectSource and Disabled are copied into the request.
            var mozartWisaSettings = new MozartWisaSettings();
            mozartWisaSettings.AutoSelectSource = wisaSettings.AutoSelectSource;
            mozartWisaSettings.Disabled = wisaSettings.Disabled;
            var setFuncResponse = await _wisaApi.SetWisaSettings(mozartWisaSettings);
            // Only IsSuccessful is checked here; the response result is not read.
            if (!setFuncResponse.IsSuccessful)
            {
                _logger.Warn("Failed setting Wisa settings");
                return false;
            }
            return true;
        }

        public async Task<WisaStatus?> GetWisaStatusAsync()
        {
            var statusResponse = await _wisaApi.GetWisaStatus();
            if (!statusResponse.IsSuccessful || statusResponse.Result == null)
            {
                _logger.Warn("Failed getting Wisa status");
                return null;
            }
            // Firmware version and MAC address pass through unchanged; only the state goes through
            // Convert.
            return new WisaStatus(statusResponse.Result.FirmwareVersion, statusResponse.Result.LocalMacAddress, Convert(statusResponse.Result.State));
        }

        public async Task<bool> ResetWisaPairingAsync()
        {
            var resetFuncResponse = await _wisaApi.ResetWisaPairing();
            if (!resetFuncResponse.IsSuccessful)
            {
                _logger.Warn("Failed resetting Wireless Powerlink");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Any state not listed in the mapping falls back to Disabled.
        /// </summary>
        private WisaState Convert(MozartWisaStatusState state)
        {
            return state switch
            {
                MozartWisaStatusState.Disabled => WisaState.Disabled,
                MozartWisaStatusState.Poweroff => WisaState.Poweroff,
                MozartWisaStatusState.Pairing => WisaState.Pairing,
                MozartWisaStatusState.Unpairing => WisaState.Unpairing,
                MozartWisaStatusState.Reconnect => WisaState.Reconnect,
                MozartWisaStatusState.Connected => WisaState.Connected,
                MozartWisaStatusState.Streaming => WisaState.Streaming,
                _ => WisaState.Disabled,
            };
        }
    }
}
