/*
 * Decides whether the Bluetooth pairing phase of product setup should run, by checking whether the
 * phone already has a Classic Bluetooth audio connection to the product and then applying the
 * product's in-app pairing type, the platform and the task's own flags. Each early return sets
 * SkipCurrentPhase on the shared execution context. The IsLate flag lets the same task sit in an
 * early and a late slot of the setup flow. In the early slot it defers Early-type products, and in
 * the late slot it handles only them. When no rule skips, the phase runs only if the product is
 * not yet paired and can start pairing.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Base;
using OneApp.Application.Services.ProductSetup;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Logging;
using OneApp.Utilities.Factories;
using static OneApp.SharedPortableAudio.Services.BlePortableAudioProduct;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth
{
    public class CheckBluetoothPairingTask(
        Core.Interfaces.Managers.Bluetooh.IAudioConnectionManager audioConnectionManager,
        Core.Interfaces.Loading.IAppLoader appLoader,
        Lazy<Core.Interfaces.Services.ITinyMessengerHub> messengerHub,
        Lazy<CoreDeviceInformation> deviceInformation) 
        : SetupTask<bool>(appLoader)
    {
        private readonly Core.Interfaces.Managers.Bluetooh.IAudioConnectionManager _audioConnectionManager = audioConnectionManager;
        private readonly Lazy<Core.Interfaces.Services.ITinyMessengerHub> _messengerHub = messengerHub;
        private readonly Lazy<CoreDeviceInformation> _deviceInformation = deviceInformation;
        private Core.Interfaces.Services.ITinyMessengerHub MessengerHub => _messengerHub.Value;
        private CoreDeviceInformation DeviceInformation => _deviceInformation.Value;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CheckBluetoothPairingTask));
        public bool IsInitialBluetoothCheck { get; set; }
        public bool IsLate { get; set; }
        public bool ShouldSkipPlatformCheck { set; get; }

        protected override async Task OnExecuteAsync(
            SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            IsTaskLoading = true;

            // The audio connection is queried before any skip rule, so the check happens even when
            // the phase is later skipped; a null BLE product passes a null MAC string.
            var isPaired = await _audioConnectionManager.IsProductConnectedThroughAudio(parameters.BlePortableAudioProduct?.MacAddressString);
            _logger.Info($"are we Classic BT paired with the device we want to set up? {isPaired}");

            // For Dummy products the phase is marked skipped here and the task returns without
            // running the checks below.
            if (parameters.ProductSetup?.Capabilities.PortableAudioCapabilities.SupportsInAppPairing == Core.Models.Product.Configurations.InAppPairingType.Dummy)
            {
                // The finally clears IsTaskLoading whether this branch returns or lands in the
                // catch.
                try
                {
                    _logger.Info("we are setting up an Syrotec Product, so nothing to do just wait for now 5 seconds");
                    await Task.Delay(1000);
                    executionContext.SkipCurrentPhase = true;
                    return;
                }
                catch (global::OneApp.Utilities.Exceptions.BluetoothServiceReadException exception)
                {
                    _logger.Error("something wrong reading the dummy characteristic on Baldwin_2");
                    var message = SetupErrorMessageFactory.BluetoothErrorMessagesFactory.ConstructBluetoothReadingFailedMessage(parameters.ProductSetup.DisplayName);
                    MessengerHub.Publish(new BleConnectionAnalyticsMessageBase(parameters.ProductInfo, false));
                    // When this error path is taken, control does not return and falls through to
                    // the checks below.
                    SetErrorMessage(
                        message,
                        $"SetupTaskException Failed to read dummy characteristic on Baldwin_2 {exception}");
                }
                finally
                {
                    IsTaskLoading = false;
                }
            }

            // ShouldSkipPlatformCheck lets the Android case run the remaining checks instead of
            // skipping outright.
            if (DeviceInformation.PlatformType == PlatformType.Android && !ShouldSkipPlatformCheck)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            // Example: with IsLate false and type Early the phase is skipped here, and with IsLate
            // true the same product passes both this test and the next one.
            if (!IsLate && parameters.ProductSetup?.Capabilities.PortableAudioCapabilities.SupportsInAppPairing == Core.Models.Product.Configurations.InAppPairingType.Early)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            // With a null ProductSetup the comparison is null != Early, which is true, so the late
            // slot skips.
            if (IsLate && parameters.ProductSetup?.Capabilities.PortableAudioCapabilities.SupportsInAppPairing != Core.Models.Product.Configurations.InAppPairingType.Early)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            // Already-paired analytics are sent only from the initial check, so a repeated check
            // does not report the same state twice.
            if (isPaired && IsInitialBluetoothCheck)
            {
                MessengerHub.Publish(BluetoothPairingAnalyticsMessageBase.CreateAlreadyPaired(parameters.ProductInfo));
            }

            var portableAudioCapabilities = parameters.ProductSetup?.Capabilities.PortableAudioCapabilities;
            // A null capabilities object gives null == false, which is false, so the phase then
            // runs unless already paired.
            executionContext.SkipCurrentPhase = isPaired || portableAudioCapabilities?.SupportsStartPairing == false;
        }
    }

}
