/*
 * Represents a connected charging case and keeps a bundle of per-feature managers in step with its
 * Bluetooth link. The constructor creates a connection manager for the case matching the given
 * serial, builds the manager bundle around it, and subscribes to its connection changes. The
 * connection manager calls back into SupplyManagersWithConnectedBleProduct so that every manager
 * receives the current case device. On connect, the managers are initialized, analytics run and
 * the case firmware version is registered with the cloud, all off the event thread. On disconnect,
 * the device is disposed and every manager is told the link was lost.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using OneApp.Syrotec.Managers;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Managers.DeviceInfo;
using OneApp.Syrotec.Models;
using OneApp.Cloud;
using OneApp.Cloud.DTO.SoftwareUpdate;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers.Case;
using OneApp.SharedPortableAudio.Models.Case;
using OneApp.Utilities.Threading;
using Plugin.BLE;

namespace OneApp.Syrotec
{
    /// <summary>
    /// Entity combining a known product vendor and the connection manager for a Bluetooth device
    /// </summary>
    public class SyrotecCaseAppProduct : IProductCase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecCaseAppProduct));

        private readonly IRepository _repository;
        private readonly ProductType _syrotecEarbudProductType;
        /// <summary>
        /// The same ProductInfo instance passed in by the caller; RegisterCaseSoftwareToCloudAsync
        /// writes CaseSoftwareVersion into it, so anyone else holding this object sees the case
        /// version after registration.
        /// </summary>
        private readonly ProductInfo _syrotecEarbudproductInfo;
        /// <summary>
        /// Keeps the connection-change subscription alive until Dispose; without it
        /// ConnectionChanged would keep firing after teardown.
        /// </summary>
        private readonly IDisposable _connectionSubscription;

        public SyrotecCaseAppProduct(
            IBleDiscoveryManager bleDiscoveryManager,
            string productWithCaseSerial,
            ICloudFirmwareChecker cloudFirmwareChecker,
            IFirmwareUpdateFactory firmwareUpdateFactory,
            IABToggleManager abToggleManager,
            IRepository repository,
            IAppContentClient appContentClient,
            CoreDeviceInformation deviceInformation,
            ProductType productType,
            ProductInfo productInfo,
            IAppManagers appManagers)
        {
            _repository = repository;
            _syrotecEarbudProductType = productType;
            _syrotecEarbudproductInfo = productInfo;

            _logger.Debug(() => "Case app product created");

            // SupplyManagersWithConnectedBleProduct is handed over as a callback, so the
            // connection manager decides when the managers receive the device. The callback reads
            // Managers, which is assigned only after this call.
            SyrotecCaseConnectionManager = new ProductCaseConnectionManager(
                bleDiscoveryManager,
                deviceInformation,
                CrossBluetoothLE.Current,
                productWithCaseSerial,
                SupplyManagersWithConnectedBleProduct);

            Managers = new SyrotecProductCaseManagers(
                repository,
                appContentClient,
                cloudFirmwareChecker,
                firmwareUpdateFactory,
                abToggleManager,
                SyrotecCaseConnectionManager,
                productInfo,
                appManagers);

            // Subscribed last, after Managers exists, because ConnectionChanged reads
            // Managers.CaseKeepAliveManager and Managers.Managers.
            _connectionSubscription = SyrotecCaseConnectionManager.ListenForConnectionChanges()
                .Subscribe(ConnectionChanged);

            Unfinished.DE16.REFACTOR("Clean up interfaces and instances");
        }

        public bool IsConnected => ConnectionManager.IsConnected;

        public SyrotecProductCaseManagers Managers { get; }

        public IProductConnectionManager ConnectionManager => SyrotecCaseConnectionManager;
        public ProductCaseConnectionManager SyrotecCaseConnectionManager { get; }

        public IProductBatteryManager BatteryManager => Managers.Battery;

        public IProductAnalyticsManager AnalyticsManager => Managers.Analytics;

        public ISharedProductSoftwareUpdateManager SoftwareUpdateManager => Managers.SoftwareUpdate;
        public ISyrotecBackgroundSoftwareUpdateManager BackgroundSoftwareUpdateManager => Managers.BackgroundSoftwareUpdateManager;

        public IProductGestureConfigManager GestureConfigManager => Managers.Gesture;

        public ISyrotecKeepAliveManager KeepAliveManager => Managers.CaseKeepAliveManager;

        public ISyrotecAuthenticityInfoManager AuthInfoManager => Managers.AuthInfoManager;

        public IRalvinexCaseBleProduct RalvinexCaseBleProduct => SyrotecRalvinexDevice;
        /// <summary>
        /// This is null when nothing is connected or when the connected product is not an
        /// SyrotecCaseBleProduct. Callers must handle null.
        /// </summary>
        public SyrotecCaseBleProduct SyrotecRalvinexDevice => SyrotecCaseConnectionManager.ConnectedBleProduct as SyrotecCaseBleProduct;

        #region IDisposable

        public void Dispose()
        {
            _logger.Info("Case disposed");

            // The subscription is dropped first so that no ConnectionChanged handling runs while
            // the connection manager and device are being torn down.
            _connectionSubscription.Dispose();
            ConnectionManager.Dispose();
            SyrotecRalvinexDevice?.Dispose();
        }

        #endregion

        private void SupplyManagersWithConnectedBleProduct()
        {
            // Every manager receives the same device instance, which may be null when nothing
            // matching SyrotecCaseBleProduct is connected.
            foreach (var manager in Managers.Managers)
            {
                manager.SupplyManagersWithBleProduct(SyrotecRalvinexDevice);
            }
        }

        private void ConnectionChanged(bool isConnected)
        {
            //Performing operations directly on this event can cause deadlocks, so using own thread instead
            _logger.Debug(() => $"Connection changed for case; isConnected={isConnected}");

            // Set synchronously, before any background work starts, so the keep-alive manager
            // reflects the new state immediately.
            Managers.CaseKeepAliveManager.IsProductConnected = isConnected;

            if (isConnected)
            {
                // The setup task is started here and not awaited; any exception it throws is only
                // logged, and later steps in PostSuccessfulCaseSetupAsync are skipped.
                BackgroundTask.RunNonBlocking(
                    PostSuccessfulCaseSetupAsync(), 
                    ex => _logger.Error(ex, "Exception occured during post successful case setup"));
            }
            else
            {
                // The device is disposed before managers are told about the lost connection, so
                // LostConnection handlers cannot rely on it still being usable.
                SyrotecRalvinexDevice?.Dispose();
                CleanUpProductManagers();
            }
        }

        private async Task PostSuccessfulCaseSetupAsync()
        {
            _logger.Info("Performing post operations after successful case setup");

            // Steps run strictly in sequence: initialization, then analytics, then cloud
            // registration. An exception in one stops the rest.
            await InitializeProductManagersAsync();

            await Managers.Analytics.PerformAnalyticsProcessAsync();
            await RegisterCaseSoftwareToCloudAsync();

            _logger.Info("Finished performing post operations after successful case setup");
        }

        private async Task RegisterCaseSoftwareToCloudAsync()
        {
            // Registration needs a serial, an earbud software version and a connected case device;
            // if any is missing, nothing is sent and only an error is logged. The earbud version
            // is only checked, never sent.
            if (_syrotecEarbudproductInfo is { Serial: { } } &&
                _syrotecEarbudproductInfo.SoftwareVersion is { } &&
                SyrotecRalvinexDevice is not null)
            {
                _syrotecEarbudproductInfo.CaseSoftwareVersion = SyrotecRalvinexDevice.SoftwareVersion;
                // The earbud serial fills both serial arguments of the DTO, so the case is
                // registered under its earbud's serial.
                var dto = new RegisterAccessorySoftwareDto(
                    _syrotecEarbudproductInfo.Serial,
                    _syrotecEarbudproductInfo.Serial,
                    _syrotecEarbudproductInfo.CaseSoftwareVersion,
                    "Observation");
                // The accessory type is derived from the earbud product type given at
                // construction, not from the connected device.
                var accessoryTypeId = AccessoryTypeConstants.GetAccessoryTypeId(_syrotecEarbudProductType);

                // A false result is only logged; nothing is retried, and CaseSoftwareVersion stays
                // updated on the shared ProductInfo even when registration fails.
                if (!await _repository.RegisterAccessorySoftwareAsync(accessoryTypeId, dto))
                {
                    _logger.Error("Failed to register case software with version " + SyrotecRalvinexDevice.SoftwareVersion);
                }
            }
            else
            {
                _logger.Error("Failed to register case software, nullability cheks did not pas");
            }
        }

        private async Task InitializeProductManagersAsync()
        {
            // Guards against the background setup running after the link already dropped, since it
            // is started without waiting and the connection can change in between.
            if (!IsConnected)
            {
                _logger.Error("Will not initialize product-managers when not true-ly connected");
                return;
            }

            foreach (var manager in Managers.Managers)
            {
                // Managers are initialized one at a time in collection order; a manager that
                // throws leaves the ones after it uninitialized.
                await manager.InitializeAsync();
            }
        }

        private void CleanUpProductManagers()
        {
            foreach (var manager in Managers.Managers)
            {
                // Called synchronously for each manager on the connection-change path, unlike
                // initialization, which runs in the background.
                manager.LostConnection();
            }
        }
    }
}
