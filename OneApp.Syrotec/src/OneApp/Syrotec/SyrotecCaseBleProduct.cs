using System.Threading;
using System.Threading.Tasks;
using OneApp.SharedPortableAudio.Models;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.DFU;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Utilities;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.DFU;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Information;
using OneApp.Core.Models.Timing;
using OneApp.Logging;
using OneApp.Logging.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Tools;
using Plugin.BLE.Abstractions.Contracts;
using System;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Api.Analytics;
using OneApp.Utilities.Extensions.Collections;

namespace OneApp.Syrotec
{
    public class SyrotecCaseBleProduct : CaseBleProductBase, ISyrotecCaseBleProduct, IRalvinexCaseBleProduct, IBaldwinUpgradeDevice, IInitializationBleProduct
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("SyrotecCaseBleProduct");

        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly MtuSizeHandler _mtuSizeHandler;
        private BaldwinControlCharacteristic? _controlCharacteristic;
        private BaldwinDataCharacteristic? _dataCharacteristic;
        private readonly Func<ICharacteristic, IBleDataSender> _dataSenderFactory;

        public SyrotecCaseBleProduct(IBleProduct bleProduct, ITinyMessengerHub tinyMessengerHub, CoreDeviceInformation deviceInformation, Func<ICharacteristic, IBleDataSender> dataSenderFactory, IRalvinexBleAdapter ralvinexBleAdapter)
            : base((BleProduct)bleProduct, ralvinexBleAdapter)
        {
            _tinyMessengerHub = tinyMessengerHub;
            // The MTU handler is owned by this product and feeds the characteristic and both
            // coordinators; they all see the same negotiated size.
            _mtuSizeHandler = new MtuSizeHandler(deviceInformation, true);
            _dataSenderFactory = dataSenderFactory.ThrowIfParameterIsNull(nameof(dataSenderFactory));
            Unfinished.DE16.REFACTOR("Internal api instead of public");
        }

        public override string ToString()
        {
            return FriendlyName + " (case) " + (IsBleConnected ? "[connected]" : string.Empty);
        }

        public event EventHandler<upgradeErrorIndt>? UpgradeError;

        internal GestureMappingApi GestureApi { get; private set; } = null!;
        internal DeviceInfoApi DeviceInfoApi { get; private set; } = null!;
        internal AnalyticsApi AnalyticsApi { get; private set; } = null!;
        internal PowerApi PowerApi { get; private set; } = null!;
        internal KeepAliveApi KeepAliveApi { get; private set; } = null!;
        public bool HasBeenInitiated { get; private set; }
        public bool HasBeenCleanedUp { get; private set; }
        public bool HasInitialReadsBeenPerformedSuccessfully { get; private set; }

        bool IRalvinexCaseBleProduct.IsBleConnected => IsBleConnected;

        public async Task PerformInitiationAsync()
        {
            if (IsBleConnected)
            {
                await _mtuSizeHandler.RefreshMtuValueAsync(Device);
                // Characteristics and notification routing are set up only while connected; when
                // disconnected this method does nothing and HasBeenInitiated stays false.
                await InitiateCharacteristicsAndEventsAsync();
                // The MTU is read again after the characteristics are set up, because the control
                // characteristic reads its size through _mtuSizeHandler.GetMtuSize on each use
                // rather than taking a fixed value.
                await _mtuSizeHandler.RefreshMtuValueIfNeededAsync(Device);
                AttachEventHandlers();
                HasBeenInitiated = true;
                _logger.Info($"Initiated case; bleName={BLEName}, timeStamp={DateTime.Now}");
                _logger.Info("DE16 Case Software version is: " + SoftwareVersion);
            }
        }

        /// <summary>
        /// Fails without reading when initiation has not created the control characteristic.
        /// </summary>
        public async Task<ResultBlockWithException<byte[]>> ReadCccDescriptorForBondingAsync()
        {
            if (_controlCharacteristic != null)
            {
                return await _controlCharacteristic.ReadCccDescriptorForBondingAsync();
            }

            return ResultBlockWithException<byte[]>.Failed();
        }

        /// <summary>
        /// No characteristics are actually read here; the flag is set and true is returned every
        /// time.
        /// </summary>
        public Task<bool> PerformInitialCharacteristicReadsAsync()
        {
            HasInitialReadsBeenPerformedSuccessfully = true;

            return Task.FromResult(HasInitialReadsBeenPerformedSuccessfully);
        }

        /// <summary>
        /// Only the notification subscription is removed; the APIs and characteristics stay
        /// assigned, and HasBeenCleanedUp only records that this ran.
        /// </summary>
        public void Dispose()
        {
            DetachEventHandlers();
            HasBeenCleanedUp = true;
        }

        /// <summary>
        /// Returns null unless the case is connected, both characteristics exist and metadata is
        /// given, so callers must run PerformInitiationAsync first and handle the null result.
        /// </summary>
        internal FirmwareUpgradeCoordinator? GetFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmwareMetadata, IPortableProductConnector productConnector, IABToggleManager abToggleManager)
        {
            Unfinished.DE16.REFACTOR("Refactor this");
            if (IsBleConnected && _controlCharacteristic != null && _dataCharacteristic != null && firmwareMetadata != null)
            {
                // An empty or null FriendlyName falls back to "case" so the coordinator always
                // gets a non-empty name.
                var friendlyNameOrDefault = string.IsNullOrEmpty(FriendlyName) ? "case" : FriendlyName;
                return new FirmwareUpgradeCoordinator(
                    upgradeDevice: this,
                    productConnector: productConnector,
                    firmwareMetadata: firmwareMetadata,
                    abToggleManager: abToggleManager,
                    mtuSize: _mtuSizeHandler.MtuSize,
                    isSyrotec: true,
                    messengerHub: _tinyMessengerHub,
                    dataSenderFactory: _dataSenderFactory,
                    ownerName: friendlyNameOrDefault);
            }

            return null;
        }

        /// <summary>
        /// Same preconditions and null result as GetFirmwareUpgradeCoordinator; this variant passes
        /// the DE16 case product type and does not set softDeviceReset.
        /// </summary>
        public BackgroundFirmwareUpgradeCoordinator? CreateBackgroundFirmwareUpgradeCoordinator(ISyrotecFirmwareMetadata firmwareMetadata, IPortableProductConnector productConnector, IABToggleManager abToggleManager)
        {
            Unfinished.DE16.REFACTOR("Refactor this so we have the firmware coordinators in the software update managers");
            if (IsBleConnected && _controlCharacteristic != null && _dataCharacteristic != null && firmwareMetadata != null)
            {
                var friendlyNameOrDefault = string.IsNullOrEmpty(FriendlyName) ? "case" : FriendlyName;
                return new BackgroundFirmwareUpgradeCoordinator(
                    upgradeDevice: this,
                    productConnector: productConnector,
                    firmwareMetadata: firmwareMetadata,
                    abToggleManager: abToggleManager,
                    tinyMessengerHub: _tinyMessengerHub,
                    mtuSize: _mtuSizeHandler.MtuSize,
                    productTypeEnum: BaldwinProductTypesEnum.RalvinexCaseDE16,
                    dataSenderFactory: _dataSenderFactory,
                    ownerName: friendlyNameOrDefault);
            }

            return null;
        }

        /// <summary>
        /// The base setup runs first, then the case service is looked up; a missing service throws
        /// and stops initiation before any API exists.
        /// </summary>
        protected override async Task InitiateCharacteristicsAndEventsAsync(CancellationToken token = default)
        {
            await base.InitiateCharacteristicsAndEventsAsync(token);
            var service = await InitializeServices(token);
            await InitializeStartupCharacteristics(service, token);
        }

        private async Task<IService> InitializeServices(CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();

            var service = await Device.GetServiceAsync(BaldwinConstants.BaldwinServiceGuid, token);
            if (service == null)
            {
                throw new Exception("Syrotec case service not found.");
            }

            return service;
        }

        private async Task InitializeStartupCharacteristics(IService service, CancellationToken token = default)
        {
            token.ThrowIfCancellationRequested();
            // The control characteristic gets the pending characteristic lookup together with the
            // MTU getter, so the MTU is read at send time and stays current after a refresh.
            _controlCharacteristic = new BaldwinControlCharacteristic(
                service.GetCharacteristicAsync(BaldwinConstants.ControlEndpointCharacteristic),
                _mtuSizeHandler.GetMtuSize,
                0u,
                ownerNameForLogging: Device?.Name ?? "SyrotecCaseBleProduct");

            var dataCharacteristic = await service.GetCharacteristicAsync(BaldwinConstants.DataEndpointCharacteristics);
            _dataCharacteristic = new BaldwinDataCharacteristic(dataCharacteristic);
            // All APIs share the one control characteristic, so they must be rebuilt whenever that
            // characteristic is replaced.
            InitializeApis(_controlCharacteristic);
        }

        private void InitializeApis(BaldwinControlCharacteristic characteristic)
        {
            DeviceInfoApi = new DeviceInfoApi(
                            controlCharacteristic: characteristic,
                            tinyMessengerHub: _tinyMessengerHub,
                            isBleConnectedFunc: GetIsConnected);

            PowerApi = new PowerApi(
                            controlCharacteristic: characteristic,
                            tinyMessengerHub: _tinyMessengerHub,
                            isBleConnectedFunc: GetIsConnected,
                            isBatterySupported: true,
                            isMultiBatterySupported: false);

            AnalyticsApi = new AnalyticsApi(
                            controlCharacteristic: characteristic,
                            tinyMessengerHub: _tinyMessengerHub,
                            isBleConnectedFunc: GetIsConnected);

            GestureApi = new GestureMappingApi(
                            controlCharacteristic: characteristic,
                            tinyMessengerHub: _tinyMessengerHub,
                            isBleConnectedFunc: GetIsConnected);

            KeepAliveApi = new KeepAliveApi(
                            controlCharacteristic: characteristic,
                            tinyMessengerHub: _tinyMessengerHub,
                            isBleConnectedFunc: GetIsConnected);
        }

        /// <summary>
        /// Passed to each API as a delegate so they check the live connection state at call time
        /// rather than a snapshot.
        /// </summary>
        private bool GetIsConnected() => IsBleConnected;

        BaldwinControlCharacteristic? IBaldwinUpgradeDevice.GetControlCharacteristic() => _controlCharacteristic;

        BaldwinDataCharacteristic? IBaldwinUpgradeDevice.GetDataCharacteristic() => _dataCharacteristic;

        private void AttachEventHandlers()
        {
            if (_controlCharacteristic == null)
            {
                return;
            }

            // Detaching first keeps the handler subscribed at most once, so repeated initiation on
            // the same characteristic does not deliver each notification twice.
            DetachEventHandlers();
            _controlCharacteristic.NotificationReceived += OnNotificationReceived;
        }

        private void DetachEventHandlers()
        {
            if (_controlCharacteristic == null)
            {
                return;
            }

            _controlCharacteristic.NotificationReceived -= OnNotificationReceived;
        }

        /// <summary>
        /// This is async void because it is an event handler, so any exception escaping it could
        /// not be observed by the caller; the catch below logs everything instead.
        /// </summary>
        private async void OnNotificationReceived(object? sender, BaldwinNotificationEventArgs notification)
        {
            try
            {
                HostMessageNotificationDeveloperHelper.PrintIndicationForNightlyOrDebug(notification.NotificationMessage, _logger, true);
                var indicatorMessage = notification.NotificationMessage;
                if (indicatorMessage == null)
                {
                    return;
                }

                // The checks are independent rather than else-if, so one indication may be handled
                // by several APIs and may also raise UpgradeError.
                if (DeviceInfoApi?.CanHandleIndication(indicatorMessage) == true)
                {
                    await DeviceInfoApi.HandleIndicatorMessageAsync(indicatorMessage);
                }

                if (PowerApi?.CanHandleIndication(indicatorMessage) == true)
                {
                    await PowerApi.HandleIndicatorMessageAsync(indicatorMessage);
                }

                if (AnalyticsApi?.CanHandleIndication(indicatorMessage) == true)
                {
                    await AnalyticsApi.HandleIndicatorMessageAsync(indicatorMessage);
                }

                // Upgrade errors are only forwarded to subscribers here; this class takes no
                // recovery action of its own.
                if (indicatorMessage.upgradeErrorInd != null)
                {
                    UpgradeError?.Invoke(this, indicatorMessage.upgradeErrorInd);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error during notification handler");
            }
        }
    }
}
