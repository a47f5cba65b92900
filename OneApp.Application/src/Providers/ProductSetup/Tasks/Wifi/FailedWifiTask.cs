/*
 * Turns a Wi-Fi setup failure already recorded on the hotspot state into a task failure. When that
 * state is anything but None, the task takes an Android device off the product's access point and
 * picks an error message. It then throws a SetupTaskException. With a None state it returns at
 * once and changes nothing.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging;
using System;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi
{
    public class FailedWifiTask: SetupTask<bool>
    {
        #region private fields
        /// <summary>
        /// Resolved on first access through NetworkPlatformAdapter, which happens only on the
        /// Android access-point branch.
        /// </summary>
        private readonly Lazy<INetworkPlatformAdapter> _networkAdapter;
        private readonly Lazy<CoreDeviceInformation> _deviceInformation;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("FailedWifiTask");
        #endregion

        #region constructor
        public FailedWifiTask(Lazy<INetworkPlatformAdapter> networkPlatformAdapter, Lazy<CoreDeviceInformation> deviceInformation, IAppLoader appLoader) : base(appLoader)
        {
            _networkAdapter = networkPlatformAdapter;
            _deviceInformation = deviceInformation;
        }
        #endregion

        #region Private Properties
        private INetworkPlatformAdapter NetworkPlatformAdapter => _networkAdapter.Value;
        private CoreDeviceInformation DeviceInformation => _deviceInformation.Value;
        #endregion

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            // None ends the task here, so no disconnect is attempted, ErrorMessage is left as it
            // was and nothing is thrown.
            if (parameters.Hotspot.FailedWifiSetup == WifiErrorState.None)
                return;

            // Only Android devices are disconnected here; on any other platform IsOnAP stays true
            // even though the task then fails.
            if (parameters.IsOnAP && DeviceInformation.PlatformType == PlatformType.Android)
            {
                // A failed disconnect leaves IsOnAP true and only logs a warning; the task still
                // goes on to build the message and throw.
                if (NetworkPlatformAdapter.DisconnectCurrentWifi())
                    parameters.IsOnAP = false;
                else
                    _logger.Warn("Couldn't disconnect current wifi");
            }

            string longInformation = string.Empty;
            string mainText = string.Empty;

            // WrongPassword selects the password text. Every other case, HotspotNotFound included,
            // gets the wifi-list-not-retrieved text.
            if (parameters.Hotspot.WrongPassword)
            {
                mainText = FeatureResources.ProductSetupErrorWiFiWrongPassword;
                // The three bullets are joined by Environment.NewLine, giving three lines of long
                // information.
                longInformation = $"{FeatureResources.ProductSetupErrorWiFiWrongPasswordBullet1}{Environment.NewLine}{FeatureResources.ProductSetupErrorWiFiWrongPasswordBullet2}{Environment.NewLine}{FeatureResources.ProductSetupErrorWiFiWrongPasswordBullet3}";
            }
            else
            {
                mainText = FeatureResources.ProductSetupErrorWiFiListNotRetrievedMainText;
                longInformation = $"{FeatureResources.ProductSetupErrorWiFiListNotRetreivedBullet1}{Environment.NewLine}{FeatureResources.ProductSetupErrorWiFiListNotRetreivedBullet2}{Environment.NewLine}{FeatureResources.ProductSetupErrorWiFiListNotRetreivedBullet3}";
            }

            // A block already stored in Hotspot.Error takes precedence, so the texts built above
            // are used only when it is null.
            ErrorMessage = parameters.Hotspot.Error ?? new ErrorMessageBlock(mainText, longInformation);

            // Reached for every state other than None; ProductSetup is inserted through its string
            // form.
            throw new SetupTaskException($"Wifi failed for product of type {parameters.ProductSetup}");
        }
    }
}
