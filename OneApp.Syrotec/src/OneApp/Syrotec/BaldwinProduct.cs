/*
 * Wraps a BLE portable audio device as a product. It holds one SyrotecPortableAudioProduct, which
 * comes either from the constructor or from a later SetupPortableAudioProductAsync call with a
 * device. When the product type requires a single owner, it checks ownership first and loads the
 * shared managers only after ownership is proven. Connection changes from the connection manager
 * raise reachability events, forward voice assistant changes and start a delayed health upload. On
 * disconnect they tear the portable product down so a later setup call can create it again.
 * _initLock makes sure concurrent setup calls build at most one portable product.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.Messages;
using OneApp.Syrotec.Managers.Ownership;
using OneApp.Syrotec.Ota;
using OneApp.Syrotec.Utilities.Health;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.DFU;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Cloud;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Networking;
using OneApp.Core.Models.PortableAudio;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Logging;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Networking.Bonjour;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions.Contracts;
using SyrotecOwnershipManager = OneApp.Syrotec.Managers.Ownership.BaldwinOwnershipManager;
using ILogger = OneApp.Logging.ILogger;
using System.Collections.Generic;

namespace OneApp.Syrotec
{
    public class BaldwinProduct : SyrotecAndBaldwinProductBase, IBaldwinProduct, IEquatable<BaldwinProduct>, ILegacyPortableProduct
    {
        private readonly ILogger _logger;
        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly BaldwinHealthUtil _baldwinHealthUtil;
        /// <summary>
        /// Subscription to ConnectionManager changes, set in the constructor or in InitializeAsync
        /// and disposed when the device disconnects.
        /// </summary>
        private IDisposable _connectionSubscription;
        private readonly IBluetoothLE _ble;

        private readonly CoreDeviceInformation _deviceInformation;
        /// <summary>
        /// Serializes InitializeAsync so two overlapping setup calls cannot both create a portable
        /// product.
        /// </summary>
        private readonly AsyncLock _initLock = new();
        /// <summary>
        /// Handed to every SyrotecPortableAudioProduct built by CreateBaldwinProductAsync.
        /// </summary>
        private readonly Func<Plugin.BLE.Abstractions.Contracts.ICharacteristic, IBleDataSender> _dataSenderFactory;
        private readonly IRalvinexBleAdapter _ralvinexBleAdapter;
        public BaldwinProduct(
            IAppManagers appManagers,
            ITinyMessengerHub tinyMessengerHub,
            Lazy<IRadioService> radioService,
            IInfoCenterService infoCenterService,
            INetRadioClient netRadioClient,
            CoreDeviceInformation deviceInformation,
            IConnectionPool connectionPool,
            ProductInfo productInfo,
            ProductType productType,
            IFirmwareUpdateFactory firmwareFactory,
            BaldwinHealthUtil baldwinHealthUtil,
            IBleDiscoveryManager bleDiscoveryManager,
            Lazy<IRepository> repository,
                Func<Plugin.BLE.Abstractions.Contracts.ICharacteristic, IBleDataSender> dataSenderFactory,
                IRalvinexBleAdapter ralvinexBleAdapter,
            IBlePortableAudioProduct bleProduct = null)
            : base(appManagers, tinyMessengerHub, radioService, infoCenterService, netRadioClient, deviceInformation, productInfo, productType, firmwareFactory, bleDiscoveryManager, repository)
        {
            // Putting the serial and the creation ticks in the logger name tells apart log lines
            // from separate instances created for the same serial.
            _logger = LoggerFactory.CreateLogger($"{nameof(BaldwinProduct)}[serial={productInfo?.Serial},createdAt={DateTime.UtcNow.Ticks}]");
            _tinyMessengerHub = tinyMessengerHub;
            // The adapter of this shared BLE instance is passed to each portable product built in
            // CreateBaldwinProductAsync.
            _ble = Plugin.BLE.CrossBluetoothLE.Current;

            _deviceInformation = deviceInformation;
            _dataSenderFactory = dataSenderFactory;
            _ralvinexBleAdapter = ralvinexBleAdapter;
            _baldwinHealthUtil = baldwinHealthUtil;
            ConnectionManager = new PortableAudioConnectionManager(this, connectionPool, bleDiscoveryManager, tinyMessengerHub, _ralvinexBleAdapter);

            // Only an SyrotecPortableAudioProduct passed in here is wired up at construction;
            // otherwise setup waits for SetupPortableAudioProductAsync with a device.
            if (bleProduct is SyrotecPortableAudioProduct syrotecBleProduct)
            {
                SyrotecPortableProduct = syrotecBleProduct;
                LoadManagers(SyrotecPortableProduct);
                _logger.Debug(() => "Setting key on baldwin from constructor");
                // Seeds the ownership API with the stored product key; the key may later be
                // replaced by a cloud key in CheckIfBaldwinProductIsMissingOwnershipAsync.
                syrotecBleProduct.OwnershipOfProductApi?.InitKey(productInfo.Key);
                _connectionSubscription = ConnectionManager.ListenForConnectionChanges().GuardedSubscribe(ProductConnectionOnIsReachableChanged);

                // The constructor does not wait for the BLE product to finish initiating.
                Task.Run(() => SyrotecPortableProduct.InitiateAsync());
            }
            else
            {
                _logger.Debug(() => "Tried to initialize a non-BaldwinProduct as a BaldwinProduct");
            }
        }

        /// <summary>
        /// With no Ownership manager the product always reports missing proof and ignores writes,
        /// so managers are then never loaded by InitializeAsync.
        /// </summary>
        public bool IsMissingProofOfOwnership { get => Ownership?.IsMissingProofOfOwnership ?? true; set { if (Ownership is not null) { Ownership.IsMissingProofOfOwnership = value; } }  }
        /// <summary>
        /// Does nothing once a portable product exists or when no device is given; InitializeAsync
        /// checks the product again under the lock to cover a race between callers.
        /// </summary>
        public async Task SetupPortableAudioProductAsync(IDevice device)
        {
            if (SyrotecPortableProduct is null && device is not null)
            {
                await InitializeAsync(device);
            }
        }

        /// <summary>
        /// Equality rests only on ProductInfo; a null other passes null into ProductInfo.Equals.
        /// </summary>
        public bool Equals(BaldwinProduct other) => ProductInfo.Equals(other?.ProductInfo);

        public bool Equals(IProduct other) => ProductInfo.Equals(other?.ProductInfo);

        /// <summary>
        /// Marks ownership as proven and sends the key only for single-owner software versions,
        /// then loads managers in every case; LoadManagers skips the loading when no portable
        /// product exists yet.
        /// </summary>
        public void ContinueAfterOwnership()
        {
            if (ProductType.Capabilities.SetupCapabilities.RequiresSingleOwner(ProductInfo.ProductSoftwareVersion()))
            {
                IsMissingProofOfOwnership = false;
                Ownership.SetAuthKeyAsync(ProductInfo.Key);
            }
            LoadManagers(SyrotecPortableProduct);
        }

        private async Task InitializeAsync(IDevice device)
        {
            _connectionSubscription = ConnectionManager.ListenForConnectionChanges().GuardedSubscribe(ProductConnectionOnIsReachableChanged);
            // Checking again under the lock lets a second caller that waited here return without
            // building a duplicate product.
            using (await _initLock.LockAsync())
            {
                if (SyrotecPortableProduct is not null)
                {
                    return;
                }

                // Creation does not throw when initiating the device fails, because it disconnects
                // instead, so the ownership steps below still run on that product.
                SyrotecPortableProduct = await CreateBaldwinProductAsync(ProductType, device, ProductInfo.Key);

                // For products that do not require a single owner the flag is not updated here, so
                // the managers load only if it is already false.
                if (ProductType.Capabilities.SetupCapabilities.RequiresSingleOwner(ProductInfo.ProductSoftwareVersion()))
                {
                    await CheckIfBaldwinProductIsMissingOwnershipAsync(SyrotecPortableProduct);
                }

                if (!IsMissingProofOfOwnership)
                {
                    LoadManagers(SyrotecPortableProduct);
                }
        }
        }

        /// <summary>
        /// Acts only when Ownership is a SyrotecOwnershipManager; with any other manager
        /// IsMissingProofOfOwnership keeps its value. The manager must load the product before the
        /// ownership check, and the key is set only after ownership is confirmed.
        /// </summary>
        private async Task CheckIfBaldwinProductIsMissingOwnershipAsync(SyrotecPortableAudioProduct portableProduct)
        {
            if (Ownership is SyrotecOwnershipManager ownershipManager)
            {
                await ownershipManager.LegacyLoadWithProductAsync(portableProduct);
                var amIOwner = await ownershipManager.CheckIfUserHasOwnershipForProductAsync();
                IsMissingProofOfOwnership = !amIOwner;

                if (!IsMissingProofOfOwnership)
                {
                    // A cloud key, when present, overrides the key seeded from ProductInfo;
                    // without one the existing key stays.
                    if (ownershipManager.CloudOwnershipKey.HasValue)
                    {
                        var cloudKey = ownershipManager.CloudOwnershipKey.GetValueOrDefault();
                        portableProduct.OwnershipOfProductApi?.InitKey(cloudKey);
                        _logger.Debug(() => "Setting key on baldwin");
                    }
                }
            }
        }


        /// <summary>
        /// Starts each manager's load in the background without waiting, so a failure in one
        /// manager is logged as a warning and does not stop the others.
        /// </summary>
        private void LoadManagers(IBlePortableAudioProduct product)
        {
            if (product != null)
            {
                _logger.Info("Loading managers");
                foreach (var manager in Managers.Managers)
                {
                    BackgroundTask.RunNonBlocking(
                        manager.LegacyLoadWithProductAsync(product),
                        ex => _logger.Warn($"LoadingManagers: Error loading manager")
                    );
                }
            }
        }

        private void ProductConnectionOnIsReachableChanged(bool isConnected)
        {
            // Reachability is raised on every change, before the connect or disconnect handling
            // below.
            RaiseIsReachableChanged(this);
            if (SyrotecPortableProduct is not null && isConnected)
            {
                SyrotecPortableProduct.VoiceAssistantDataChanged += (s, e) => RaiseVoiceAssistantChanged(e);

                if (!IsMissingProofOfOwnership)
                {
                    // The delayed panic event upload starts only for an owner, and only on
                    // connect.
                    BackgroundTask.RunNonBlocking(_baldwinHealthUtil.StartDelayedPanicEventUploadAsync(this), alwaysRun: true);
                }
            }
            else if (SyrotecPortableProduct is not null && !isConnected)
            {
                // Dropping the product lets the next SetupPortableAudioProductAsync call create a
                // new one; the subscription is disposed too, and InitializeAsync subscribes again.
                SyrotecPortableProduct.Dispose();
                SyrotecPortableProduct = null;
                _connectionSubscription?.Dispose();
            }
        }

        /// <summary>
        /// Builds the BLE product with the given key and checks for cancellation before initiating.
        /// If initiating fails, it logs the error, disconnects and still returns the product rather
        /// than throwing.
        /// </summary>
        public async Task<SyrotecPortableAudioProduct> CreateBaldwinProductAsync(ProductType productType, IDevice device, uint? key, CancellationToken token = default)
        {
            var product = new SyrotecPortableAudioProduct(device, _ble.Adapter, _ralvinexBleAdapter, productType, _tinyMessengerHub, _deviceInformation, _dataSenderFactory);
            product.Key = key;
            token.ThrowIfCancellationRequested();
            Unfinished.Maintenance.TODO("Since we catch this, old connection manager, will act as IsConnected, since SetupProduct did not fail");
            try
            {
                await product.InitiateAsync(token);
            }
            catch (Exception ex)
            {
                _logger.Warn($"Exception while reading characteristics; exception was {ex}");
                await product.DisconnectAsync(token);
            }

            return product;
        }
    }
}
