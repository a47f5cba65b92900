/*
 * Listens to Plugin.BLE adapter events and to connection-result messages on the messenger hub,
 * logs them, and on some build types shows debug dialogs. Bluetooth state changes, scan timeouts,
 * advertisements and bond changes are only logged. Every connection error is logged, and in
 * nightly, debug or Quality builds it becomes a dialog whose text depends on how
 * BleErrorInterpreter classifies the error. Failed connection results lead to a manual-pairing
 * prompt only in nightly or debug builds, and only for the PairDialog result. All subscriptions
 * are made in the constructor, so the monitor is active as soon as it is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using OneApp.Syrotec.Managers.Case;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Messaging.Connection;
using OneApp.Logging;
using OneApp.Utilities.Threading;
using OneApp.SharedPlatforms.Extensions;
using CoreDeviceInformation = OneApp.Core.Models.DeviceInfo.CoreDeviceInformation;
using BleError = global::Plugin.BLE.Abstractions.EventArgs.DeviceErrorEventArgs;
using DeviceBondStateChanged = global::Plugin.BLE.Abstractions.EventArgs.DeviceBondStateChangedEventArgs;
using DeviceEventArgs = global::Plugin.BLE.Abstractions.EventArgs.DeviceEventArgs;
using BluetoothStateChangedArgs = global::Plugin.BLE.Abstractions.EventArgs.BluetoothStateChangedArgs;
using OneApp.Strings;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPortableAudio.Services.Bluetooth;
using Plugin.BLE;

namespace OneApp.Services.Bluetooth
{
    public class BluetoothConnectionMonitor : IBluetoothConnectionMonitor
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BluetoothConnectionMonitor));
        
        private readonly IExternalAppService _externalAppService;
        private readonly IDialogService _dialogService;
        private readonly CoreDeviceInformation _coreDeviceInformation;
        /// <summary>
        /// Set while the manual-pair prompt is open, so a second PairDialog failure that arrives
        /// meanwhile is ignored instead of stacking another prompt.
        /// </summary>
        private bool _isDisplayingMessage;
        /// <summary>
        /// Texts of error dialogs that are on screen now. An identical text that arrives while its
        /// dialog is still open is dropped.
        /// </summary>
        private readonly List<string> _currentlyShownErrorMessages = new List<string>();

        public BluetoothConnectionMonitor(ITinyMessengerHub tinyMessengerHub,
                                          IExternalAppService externalAppService, 
                                          IDialogService dialogService, 
                                          CoreDeviceInformation coreDeviceInformation)
        {
            _externalAppService = externalAppService;
            _dialogService = dialogService;
            _coreDeviceInformation = coreDeviceInformation;

            // The messenger subscription and the adapter event hookups below are the only entry
            // points into this class; nothing else calls its handlers.
            tinyMessengerHub.Subscribe<BleConnectionProcessResultMessage>(OnConnectionProcessResult);

            CrossBluetoothLE.Current.Adapter.DeviceConnectionError += OnDeviceConnectionError;
            CrossBluetoothLE.Current.Adapter.DeviceBondStateChanged += OnDeviceBonded;
            CrossBluetoothLE.Current.StateChanged += OnBluetoothStateChanged;
            CrossBluetoothLE.Current.Adapter.ScanTimeoutElapsed += OnScanTimeout;
            CrossBluetoothLE.Current.Adapter.DeviceAdvertised += OnDeviceAdvertised;
        }

        private void OnBluetoothStateChanged(object sender, BluetoothStateChangedArgs args)
        {
            _logger.Info($"Bluetooth state changed; {args.NewState}");
        }

        private void OnScanTimeout(object sender, EventArgs e)
        {
            _logger.Debug(() => $"Scan timed out");
        }

        private void OnDeviceAdvertised(object sender, DeviceEventArgs e)
        {
            _logger.Debug(() => $"Device advertised, deviceName={e.Device?.Name}, serial={e.Device?.GetSerial()}");
        }

        /// <summary>
        /// This is an async void handler, so the try/catch is the only thing that stops an
        /// exception from escaping to the caller's context; failures are logged at debug level
        /// only.
        /// </summary>
        private async void OnConnectionProcessResult(BleConnectionProcessResultMessage resultMessage)
        {
            try
            {
                // We don't actually use this code anymore, but have been requested to have it for debugging purpose on the nightly build.
                if (!StaticBuildTypeManager.IsNightlyOrDebug)
                {
                    return;
                }

                // Successful results are ignored. Only failures go on to the PairDialog check.
                if (resultMessage.ConnectionResult.DidFail())
                {
                    await MonitorConnectionResultFailureAsync(resultMessage, resultMessage.ConnectionResult);
                }
            }
            catch (Exception ex)
            {
                _logger.Debug(() => $"Failed handling connection message; ex={ex.Message}");
            }
        }

        /// <summary>
        /// This is also async void, so its body is wrapped the same way. The error is logged in
        /// every build before the build-type check decides whether a dialog is shown.
        /// </summary>
        private async void OnDeviceConnectionError(object sender, BleError errorEventArgs)
        {
            try
            {
                var msg = $"DEBUG ONLY: ConnectionError: name={errorEventArgs.Device?.Name}, errorMessage={errorEventArgs.ErrorMessage}";
                _logger.Error(msg);

                // Quality builds get the error dialog here but not the pairing prompt in
                // OnConnectionProcessResult, which checks IsNightlyOrDebug alone.
                if (StaticBuildTypeManager.IsNightlyOrDebug || StaticBuildTypeManager.CurrentBuildType == Core.Models.Common.BuildTypes.Quality)
                {
                    await ShowErrorInDialogAsync(errorEventArgs);
                }
            }
            catch (Exception ex)
            {
                _logger.Debug(() => $"Failed handling connection message; ex={ex.Message}");
            }
        }
        
        private void OnDeviceBonded(object sender, DeviceBondStateChanged e)
        {
            _logger.Debug(() => $"DeviceBondStateChanged: state={e.State}, name={e.Device?.Name}, serial={e.Device?.GetSerial()}");
        }

        private async Task MonitorConnectionResultFailureAsync(BleConnectionProcessResultMessage resultMessage, Core.Models.Ble.ConnectionResultsEnum connectionResult)
        {
            // Any failure other than PairDialog produces no UI.
            if (connectionResult == Core.Models.Ble.ConnectionResultsEnum.PairDialog && !_isDisplayingMessage)
            {
                _isDisplayingMessage = true;
                // A true result from the prompt opens the system Bluetooth settings through
                // UiContext.InvokeOnMainThread; any other answer just closes the prompt.
                if (await _dialogService.ShowPromptAsync(DebugStrings.NoNeedForTranslation($"Go to settings and manually pair (or re-pair); bleName={resultMessage.BleName}, serial={resultMessage.Serial}, isCase={resultMessage.IsCase}"),
                    DebugStrings.NoNeedForTranslation("DEBUG ONLY: Manual Bluetooth Pair"),
                    DebugStrings.NoNeedForTranslation("Go to settings")))
                {
                    UiContext.InvokeOnMainThread(_externalAppService.OpenBluetoothSettings);
                }

                // The flag is cleared only after the prompt has completed, so later PairDialog
                // failures can prompt again.
                _isDisplayingMessage = false;
            }
        }
        
        private async Task ShowErrorInDialogAsync(BleError errorEventArgs)
        {
            // The classification depends on the platform type as well as on the error arguments,
            // so the same error can produce different advice on different platforms.
            var bleError = BleErrorInterpreter.InterpretBleError(_coreDeviceInformation.PlatformType, errorEventArgs);

            var errorMessageSb = new StringBuilder();
            // Every dialog starts with this line, which includes the raw error message and the
            // device's product info.
            errorMessageSb.AppendLine($"DEBUG ONLY: ConnectionError: errorMessage={errorEventArgs.ErrorMessage}, {DeviceInfoHelper.GetProductInfoForLogging(errorEventArgs.Device)}");

            bool canGoToSettings = false;
            // Only these two classifications add advice and set canGoToSettings. Any other value
            // leaves the one-line text, which is shown as a plain message without a settings
            // button.
            switch (bleError)
            {
                case BleErrorsEnum.MissingPeerPairingInformation:
                    errorMessageSb.AppendLine();
                    errorMessageSb.AppendLine($"Go to settings and forget device; name={errorEventArgs.Device?.Name}");
                    errorMessageSb.AppendLine();
                    errorMessageSb.AppendLine($"Maybe also, close the lid for 10 sec. and re-open it.");
                    canGoToSettings = true;
                    break;
                case BleErrorsEnum.ConnectionTimeout:
                    errorMessageSb.AppendLine();
                    errorMessageSb.AppendLine($"Close the lit for 10 sec. and re-open it.");
                    canGoToSettings = true;
                    break;
            }
            var errorMessage = errorMessageSb.ToString();

            // Deduplication compares the whole text. Because the text includes the error message
            // and device info, the same error from two different devices produces two distinct
            // texts and two dialogs.
            if (!_currentlyShownErrorMessages.Any(x => x == errorMessage))
            {
                _currentlyShownErrorMessages.Add(errorMessage);
                if (canGoToSettings)
                {
                    if (await _dialogService.ShowPromptAsync(errorMessage, null, "Go settings"))
                    {
                        UiContext.InvokeOnMainThread(_externalAppService.OpenBluetoothSettings);
                    }
                }
                else
                {
                    await _dialogService.ShowMessageAsync(errorMessage);
                }
                // The text is removed once its dialog is dismissed, so the same error can be shown
                // again later.
                _currentlyShownErrorMessages.Remove(errorMessage);
            }
        }
        
    }
}
