/*
 * Builds product objects from ProductInfo records, choosing a concrete class by product group and
 * type capabilities, and keeps them in a dictionary keyed by JabberId so that later calls and
 * discovery events reach the same instance. The constructor subscribes to Bonjour discovered, lost
 * and changed events and to integrated setup changes. Those handlers find a cached product, push
 * discovered data into it and set Bonjour reachability on its connection manager when that manager
 * is IBonjourAware. A second dictionary keyed by ProductInfo.Id holds one BnrProtocolApi per
 * product, and the DisposeProduct overloads remove cache entries before disposing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.Providers;
using OneApp.Application.Services;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.IntegratedSetup;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Logging;
using OneApp.Sources.Radio.Clients;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.Core.Interfaces.DFU;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.Syrotec.Utilities.Health;
using OneApp.SharedPortableAudio.Models;
using OneApp.Dratedex.Managers.Connection;
using OneApp.Utilities.Extensions;
using OneApp.Dratedex.Models;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Providers;
using OneApp.Syrotec;
using OneApp.Core.Models.Accounts;
using OneApp.Play;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Utilities.Networking;
using OneApp.SharedPortableAudio.Interfaces;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.SettingsOnly.Models;
using OneApp.Zenith.Providers;
using OneApp.Zenith;
using OneApp.Cloud;
using OneApp.Syrotec.Interfaces;
using System.Diagnostics;

namespace OneApp.Application.Factories
{
    public class ProductFactory : IProductFactory
    {
        /// <summary>
        /// Most dependencies are held as Lazy and read through the private properties below, so
        /// each service is resolved on first use rather than when the factory is built.
        /// </summary>
        private readonly Lazy<ITinyMessengerHub> _messengerHub;
        private readonly Lazy<IIntegratedSetupInfoProvider> _integratedSetupInfoProvider;
        private readonly Lazy<IApplicationEvents> _applicationEvents;
        private readonly Lazy<IHttpClientFactory> _httpClientFactory;
        private readonly IBonjourDiscovery _productDiscovery;
        private readonly Lazy<INetworkService> _networkService;
        private readonly Lazy<IConnectionPool> _connectionPool;
        private readonly Lazy<IFirmwareUpdateFactory> _firmwareFactory;
        private readonly Lazy<INetworkPlatformAdapter> _networkPlatformAdapter;
        private readonly Lazy<IBleDiscoveryManager> _bleDiscoveryManager;
        private readonly Lazy<BaldwinHealthUtil> _baldwinHealthUtil;
        private readonly IAppManagers _appManagers;
        private readonly CoreDeviceInformation _deviceInformation;
        private readonly Lazy<INetRadioClient> _netRadioClient;
        private readonly Lazy<OneApp.Core.Interfaces.ICloudFirmwareChecker> _cloudFirmwareChecker;
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<IAppContentClient> _appContentClient;
        private Lazy<IRadioService> _radioService;
        private Lazy<IInfoCenterService> _infoCenterService;
        private readonly IRalvinexBleAdapter _ralvinexBleAdapter;
        private readonly IBackgroundSoftwareUpdateExecutor _backgroundSoftwareUpdateExecutor;
        /// <summary>
        /// Holds one BnrProtocolApi per ProductInfo.Id, shared by every CreateConnectedAudioProduct
        /// call for that id; only DisposeProduct(IProduct) removes entries from it.
        /// </summary>
        private readonly Dictionary<string, BnrProtocolApi> _bnrProductDictionary = new();
        /// <summary>
        /// Product cache keyed by the JabberId string; CreateProduct fills it unless dontCache is
        /// set, and GetProduct can move an entry to a new key for the ZaldeLio types.
        /// </summary>
        private readonly Dictionary<string, IProduct> _productDictionary = new();

        public ProductFactory(IAppManagers appManagers, CoreDeviceInformation deviceInformation, Lazy<ITinyMessengerHub> messengerHub, Lazy<IApplicationEvents> applicationEvents, Lazy<IIntegratedSetupInfoProvider> integratedSetupInfoProvider, Lazy<IHttpClientFactory> httpClientFactory, IBonjourDiscovery productDiscovery, Lazy<INetworkService> networkService, Lazy<IConnectionPool> connectionPool, Lazy<OneApp.Core.Interfaces.ICloudFirmwareChecker> cloudFirmwareChecker, Lazy<IFirmwareUpdateFactory> firmwareFactory, Lazy<INetworkPlatformAdapter> networkPlatformAdapter, Lazy<IBleDiscoveryManager> bleDiscoveryManager, Lazy<BaldwinHealthUtil> baldwinHealthUtil, Lazy<INetRadioClient> netRadioClient, Lazy<IRadioService> radioService, Lazy<IInfoCenterService> infoCenterService, Lazy<IRepository> repository, Lazy<IAppContentClient> appContentClient, IRalvinexBleAdapter ralvinexBleAdapter, IBackgroundSoftwareUpdateExecutor backgroundSoftwareUpdateExecutor)
        {
            _appManagers = appManagers;
            _deviceInformation = deviceInformation;
            _messengerHub = messengerHub;
            _applicationEvents = applicationEvents;
            _integratedSetupInfoProvider = integratedSetupInfoProvider;
            _httpClientFactory = httpClientFactory;
            _productDiscovery = productDiscovery;
            _networkService = networkService;
            _connectionPool = connectionPool;
            _firmwareFactory = firmwareFactory;
            _cloudFirmwareChecker = cloudFirmwareChecker;
            _networkPlatformAdapter = networkPlatformAdapter;
            _baldwinHealthUtil = baldwinHealthUtil;
            _bleDiscoveryManager = bleDiscoveryManager;
            _netRadioClient = netRadioClient;
            _radioService = radioService;
            _infoCenterService = infoCenterService;
            _ralvinexBleAdapter = ralvinexBleAdapter;
            _backgroundSoftwareUpdateExecutor = backgroundSoftwareUpdateExecutor;
            _repository = repository;
            _appContentClient = appContentClient;

            // Handlers are attached once, here; they only act on products already in
            // _productDictionary, because each one finds its product through GetProduct or
            // GetOrDefault.
            BonjourDiscovery.ProductDiscovered += OnProductDiscovered;
            BonjourDiscovery.ProductLost += OnProductLost;
            BonjourDiscovery.ProductChanged += OnProductChanged;
            // Reading IntegratedSetupInfoProvider here forces its Lazy value during construction,
            // unlike the other lazily held services.
            IntegratedSetupInfoProvider.IntegratedSetupChanged += OnIntegratedSetupChanged;
        }

        private ITinyMessengerHub MessengerHub => _messengerHub.Value;
        private IIntegratedSetupInfoProvider IntegratedSetupInfoProvider => _integratedSetupInfoProvider.Value;
        private IApplicationEvents ApplicationEvents => _applicationEvents.Value;
        private IHttpClientFactory HttpClientFactory => _httpClientFactory.Value;
        private IBonjourDiscovery BonjourDiscovery => _productDiscovery;
        private IBleDiscoveryManager BleDiscoveryManager => _bleDiscoveryManager.Value;
        private IFirmwareUpdateFactory FirmwareFactory => _firmwareFactory.Value;
        private INetRadioClient NetRadioClient => _netRadioClient.Value;
        private IInfoCenterService InfoCenterService => _infoCenterService.Value;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductFactory));

        /// <summary>
        /// Removes the product from both caches (the BNR API under ProductInfo.Id, the product
        /// under JabberId), then disposes it; Dictionary.Remove on a missing key just returns
        /// false, so uncached products are still disposed.
        /// </summary>
        public void DisposeProduct(IProduct product)
        {
            if (product == null)
            {
                return;
            }

            _bnrProductDictionary.Remove(product.ProductInfo.Id);
            _productDictionary.Remove(product.ProductInfo.JabberId);
            product.Dispose();
        }

        /// <summary>
        /// Sets a missing JabberId when one can be composed, then builds or reuses a product and
        /// applies its current integrated setup info. Returns null when no JabberId exists, when
        /// the product type is unknown, or when any step throws, with the exception logged. With
        /// dontCache the instance is not stored, so discovery events and OnIntegratedSetupChanged
        /// will not find it.
        /// </summary>
        public IProduct CreateProduct(ProductInfo productInfo, CreateProductContext createProductContext = null, bool dontCache = false)
        {
            IProduct product = null;

            try
            {
                // A new id is composed from type number, item number and serial only when the
                // stored JabberId does not parse; an incomplete composed id leaves the ProductInfo
                // as it was, and the HasJabberId check below decides.
                if (!JabberId.TryParse(productInfo.JabberId, out var parsedJid))
                {
                    parsedJid = new JabberId(productInfo.TypeNumber, productInfo.ItemNumber, productInfo.Serial);
                    if (parsedJid.IsComplete)
                    {
                        // The composed id is written back, and RegisterForSynchronization called,
                        // only when it is complete.
                        productInfo.JabberId = parsedJid.ToString();
                        productInfo.RegisterForSynchronization();
                    }
                }

                if (!productInfo.HasJabberId)
                {
                    _logger.Error("Unable to construct product, since no JabberId exists on the product");
                    return null;
                }

                if (dontCache)
                {
                    product = CreateProductInstance(productInfo, createProductContext);
                }
                else
                {
                    // The lambda goes to GetOrCreate under the JabberId key, so on a hit the
                    // cached product is returned and the ProductInfo and context passed in this
                    // call are not applied to it.
                    product = _productDictionary.GetOrCreate(productInfo.JabberId, _ => CreateProductInstance(productInfo, createProductContext));
                }

                if (product != null)
                {
                    // Runs for cache hits too, on every call; isFromConstruction true keeps
                    // UpdateProductFromIntegratedSetupInfo from publishing an
                    // IntegratedSetupDetectedMessage.
                    var integratedSetup = IntegratedSetupInfoProvider.GetIntegratedSetupInfo(product);
                    UpdateProductFromIntegratedSetupInfo(product, integratedSetup, isFromConstruction: true);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error creating product");
            }

            return product;
        }

        /// <summary>
        /// Uses the same type dispatch as CreateProduct but with no JabberId step, no cache, no
        /// context and no integrated setup update; any exception is logged as a warning and gives
        /// null.
        /// </summary>
        public IProduct CreateTempProductForConnectedAudio(ProductInfo productInfo)
        {
            try
            {
                return CreateProductInstance(productInfo, null);
            }
            catch (Exception ex)
            {
                _logger.Warn($"Unable to create temporary product {ex}");
            }

            return null;
        }

        /// <summary>
        /// The cache key comes from PortableAudioInfoHelper; when it yields no ProductInfo the
        /// product is still disposed but a cached entry stays. The BNR API cache is not touched
        /// here.
        /// </summary>
        public void DisposeProduct(IBlePortableAudioProduct blePortableAudioProduct)
        {
            if (blePortableAudioProduct == null)
            {
                return;
            }

            var productInfo = PortableAudioInfoHelper.GetProductInformation(blePortableAudioProduct);
            if (productInfo != null)
            {
                _productDictionary.Remove(productInfo.JabberId);
            }
            blePortableAudioProduct.Dispose();
        }

        /// <summary>
        /// Same steps as the portable audio overload, for connected audio BLE products.
        /// </summary>
        public void DisposeProduct(IBleConnectedAudioProduct bleConnectedAudioProduct)
        {
            if (bleConnectedAudioProduct == null)
            {
                return;
            }

            var productInfo = PortableAudioInfoHelper.GetProductInformation(bleConnectedAudioProduct);
            if (productInfo != null)
            {
                _productDictionary.Remove(productInfo.JabberId);
            }

            bleConnectedAudioProduct.Dispose();
        }

        /// <summary>
        /// One API per ProductInfo.Id: on a hit the productType argument is ignored, and a new
        /// HttpRequestExecutor is made only on a miss.
        /// </summary>
        private BnrProtocolApi CreateBnrProductApi(ProductInfo productInfo, ProductType productType = null)
        {
            return _bnrProductDictionary.GetOrCreate(productInfo.Id, _ =>
            {
                var httpRequestExecutor = new HttpRequestExecutor(HttpClientFactory);
                return new BnrProtocolApi(productInfo, httpRequestExecutor, productType);
            });
        }

        /// <summary>
        /// Returns null when ProductTypeFactory has no type for the info, otherwise dispatches on
        /// ProductType.Group. Any group other than ConnectedAudio or PortableAudio throws
        /// ArgumentOutOfRangeException, which CreateProduct and CreateTempProductForConnectedAudio
        /// catch and log.
        /// </summary>
        private IProduct CreateProductInstance(ProductInfo productInfo, CreateProductContext createProductContext)
        {
            ProductType productType = ProductTypeFactory.GetByProductInfo(productInfo);
            if (productType == null)
            {
                return null;
            }

            // Replace the product type with RalvinexVision Contour when the item number is one of its listed item numbers
            ItemNumberCapabilities itemNumberCapabilities = productType.Capabilities.SetupCapabilities.ItemNumberCapabilities;
            // The ?. on Values makes a null item number list count as no match, and == true turns
            // that null into false. With RequireItemNumberCheck true and the info's ItemNumber in
            // the list, the BeovisionContour type is used for the dispatch and passed on.
            if (itemNumberCapabilities.RequireItemNumberCheck && itemNumberCapabilities.ItemNumbers.Values?.Contains(productInfo.ItemNumber) == true)
            {
                productType = ProductTypeFactory.AllProducts.BeovisionContour;
            }

            switch (productType?.Group)
            {
                case ProductGroup.ConnectedAudio:
                    return CreateConnectedAudioProduct(productInfo, productType, createProductContext);

                case ProductGroup.PortableAudio:
                    return CreatePortableAudioProduct(productInfo, productType, createProductContext);

                case null:
                default:
                    throw new ArgumentOutOfRangeException($"Parameter {productType?.Group} is not handled");
            }
        }

        /// <summary>
        /// Chooses SyrotecProduct, BaldwinProduct or PlayProduct. Every failure, including a
        /// missing account, is caught below and returns null with a warning.
        /// </summary>
        private IProduct CreatePortableAudioProduct(ProductInfo productInfo, ProductType productType, CreateProductContext createProductContext)
        {
            try
            {
                // Syrotec support is checked inside the Baldwin branch, so an Syrotec product must
                // also report Baldwin support. Syrotec takes precedence over a plain Baldwin
                // product.
                if (productType?.Capabilities.TypeCapabilities.SupportsBaldwin == true)
                {
                    if (productType.Capabilities.TypeCapabilities.SupportsSyrotec)
                    {
                        return new SyrotecProduct(_appManagers, MessengerHub, _radioService, InfoCenterService, NetRadioClient, _deviceInformation, productInfo, productType, _cloudFirmwareChecker.Value, FirmwareFactory, BleDiscoveryManager, _appContentClient.Value, _repository, _backgroundSoftwareUpdateExecutor);
                    }

                    // The BLE data sender factory is fetched from ServiceHelper on each call and
                    // handed to BaldwinProduct.
                    var characteristicSenderFactory = ServiceHelper.GetService<Func<ICharacteristic, IBleDataSender>>();
                    // createProductContext may be null, and then the BLE portable audio product
                    // argument is null too.
                    return new BaldwinProduct(_appManagers, MessengerHub, _radioService, InfoCenterService, NetRadioClient, _deviceInformation, _connectionPool.Value, productInfo, productType, FirmwareFactory, _baldwinHealthUtil.Value, BleDiscoveryManager, _repository, characteristicSenderFactory, _ralvinexBleAdapter, createProductContext?.BlePortableAudioProduct);
                }

                // Portable products without Baldwin support become PlayProducts bound to the
                // signed-in account's Id.
                var account = _appManagers.Account.GetAccount();
                if (account == null)
                {
                    // This code should not be triggered.
                    Unfinished.Maintenance.TODO("After login, the account is null, and you will NOT be making any play products");
                    // Caught by the handler below, so this path ends with
                    // CreatePortableAudioProduct returning null.
                    throw new NullReferenceException("Account is null, so no userId");
                }

                var userId = account.Id;
                // An empty user id only pauses an attached debugger; construction then goes on
                // with that empty id.
                if (string.IsNullOrEmpty(userId) && Debugger.IsAttached)
                {
                    Debugger.Break();
                }

                return new PlayProduct(_appManagers, MessengerHub, _radioService, InfoCenterService, NetRadioClient, _deviceInformation, _connectionPool.Value, BleDiscoveryManager, productInfo, productType, FirmwareFactory, userId, _ralvinexBleAdapter, createProductContext?.BlePortableAudioProduct);
            }
            catch (Exception e)
            {
                _logger.Warn($"Unable to create product instance of {productInfo} with exception {e.Message}");
            }

            return null;
        }

        /// <summary>
        /// The order of checks sets precedence: BNR support wins over Mozart, Mozart over Zenith,
        /// and the settings-only product is the fallback. There is no try/catch here, so exceptions
        /// reach the caller's handler.
        /// </summary>
        private IProduct CreateConnectedAudioProduct(ProductInfo productInfo, ProductType productType, CreateProductContext createProductContext)
        {
            if (productType.Capabilities.BnrCapabilities.SupportsBnr)
            {
                BnrProtocolApi api = CreateBnrProductApi(productInfo, productType);

                var serviceLocator = ServiceHelper.GetService<IDratedexProductServiceLocator>();
                // A missing service locator gives null rather than a product, while the BNR API
                // made just above stays in its cache.
                if (serviceLocator == null || api == null)
                {
                    return null;
                }

                return new DratedexProduct(api, serviceLocator);
            }
            else if (productType.Capabilities.TypeCapabilities.SupportsMozart)
            {
                var moz = ServiceHelper.GetService<Mozart.Providers.IMozartProductServiceLocator>();
                if (moz == null)
                {
                    return null;
                }

                return new Mozart.Models.MozartProduct(productInfo, moz);
            }
            else if (productType.Capabilities.TypeCapabilities.SupportsZenith)
            {
                var zen = ServiceHelper.GetService<IZenithProductServiceLocator>();
                if (zen == null)
                {
                    return null;
                }

                return new ZenithProduct(productInfo, zen, productType);
            }
            else
            {
                // Fallback - note that this only supports HTTP commands.
                return CreateSettingsOnlyProduct(productInfo);
            }
        }

        /// <summary>
        /// Assembles a settings-only product from an HTTP API, a ping-based notification connection
        /// and a DratedexConnectionManager that combines Bonjour discovery with that ping.
        /// </summary>
        private SettingsOnlyProduct CreateSettingsOnlyProduct(ProductInfo productInfo)
        {
            var api = new SettingsOnlyProductApi(productInfo, HttpClientFactory);

            var notificationConnection = new SettingsOnlyProductPing(productInfo, _networkService.Value, HttpClientFactory);

            var connectionManager = new DratedexConnectionManager(productInfo, BonjourDiscovery, notificationConnection, _networkPlatformAdapter.Value);
            return new SettingsOnlyProduct(productInfo, connectionManager, api);
        }

        /// <summary>
        /// Only a cached product with an IBonjourAware connection manager is marked unreachable;
        /// unknown products and null managers are skipped by the pattern.
        /// </summary>
        private void OnProductLost(object sender, DiscoveredProductEventArgs e)
        {
            if (GetProduct(e.Data)?.ConnectionManager is IBonjourAware {} connectionManager)
            {
                connectionManager.SetBonjourReachability(false);
            }
        }

        private void OnProductDiscovered(object sender, DiscoveredProductEventArgs e)
        {
            // A null product is allowed here; UpdateProductFromDiscoveredProduct then does
            // nothing.
            var product = GetProduct(e.Data);
            UpdateProductFromDiscoveredProduct(product, e.Data);
        }

        private void OnProductChanged(object sender, DiscoveredProductEventArgs e)
        {
            var product = GetProduct(e.Data);
            if (product == null)
            {
                _logger.Warn("No product found: " + e.Data.ToLongString());
                return;
            }

            var matches = product.ProductInfo.CloudIpAddress?.Equals(e.Data.IpAddress, StringComparison.InvariantCultureIgnoreCase);
            if (matches == false)
            {
                _logger.Info($"MDNS update ip address on product {product.LogName} " +
                             $"cloudIpaddress: {product.ProductInfo.CloudIpAddress} " +
                             $"- IpAdress: {product.ProductInfo.IpAddress} " +
                             $"- IpAdressFromMDNS: {e.Data.IpAddress}");
            }

            // The update runs whether or not the addresses differ.
            UpdateProductFromDiscoveredProduct(product, e.Data);
        }

        private void OnIntegratedSetupChanged(object sender, EventArg<IntegratedSetupInfo> e)
        {
            var setup = e.Data;

            // Both sides of the setup are updated. GetOrDefault yields null for a product that is
            // not cached, and the update ignores anything that is not an DratedexProduct.
            IProduct product = _productDictionary.GetOrDefault(setup.MasterJid);
            UpdateProductFromIntegratedSetupInfo(product, setup, isFromConstruction: false);

            product = _productDictionary.GetOrDefault(setup.SlaveJid);
            UpdateProductFromIntegratedSetupInfo(product, setup, isFromConstruction: false);
        }

        /// <summary>
        /// Ignores null and anything that is not a DratedexProduct. The setup info is always
        /// assigned, but a message is published only outside construction, when
        /// SetIntegratedSetupInfo reports a change, the product is the slave and its type hides
        /// slaves in an integrated setup.
        /// </summary>
        private void UpdateProductFromIntegratedSetupInfo(IProduct p, IntegratedSetupInfo integratedSetupInfo, bool isFromConstruction)
        {
            if (p is DratedexProduct product)
            {
                _logger.Debug(() => $"{product}, assigning integrated setup to be {integratedSetupInfo?.ToLogString()}");
                var didUpdateIntegrationInfo = product.IntegratedSetup.SetIntegratedSetupInfo(integratedSetupInfo);

                if (!isFromConstruction && didUpdateIntegrationInfo && product.IntegratedSetup.IsIntegratedSetupSlave && p.ProductType.Capabilities.TypeCapabilities.HideWhenSlaveInIntegratedSetup)
                {
                    var integratedSetupMessage = new IntegratedSetupDetectedMessage
                                                 {
                                                     MasterName = product.IntegratedSetup.GetIntegratedWithProduct()?.ProductInfo.FriendlyName,
                                                     SlaveName = p.ProductInfo.FriendlyName
                                                 };

                    // PublishAsync is not awaited, so this handler returns before subscribers run.
                    MessengerHub.PublishAsync(integratedSetupMessage);
                }
            }
        }

        /// <summary>
        /// A null product does nothing. A null discovered product sets reachability false; a
        /// non-null one updates the product data first and then sets reachability true.
        /// </summary>
        private void UpdateProductFromDiscoveredProduct(IProduct product, IDiscoveredProduct discoveredProduct)
        {
            if (product != null)
            {
                var isDiscovered = discoveredProduct != null;
                if (isDiscovered)
                {
                    product.UpdateProductData(discoveredProduct);
                }

                if (product.ConnectionManager is IBonjourAware connectionManager)
                {
                    connectionManager.SetBonjourReachability(isDiscovered);
                }
            }
        }

        /// <summary>
        /// Lookup order: exact JabberId hit, then the ZaldeLio re-keying step, then a linear scan
        /// using Matches. Returns null when nothing matches or discoveredProduct is null.
        /// </summary>
        private IProduct GetProduct(IDiscoveredProduct discoveredProduct)
        {
            var jid = (discoveredProduct?.JabberId);

            // Products of the ZaldeLio 50 and ZaldeLio 90 types that are already cached under a
            // different JabberId are found here by type and physical address. When the discovered
            // JabberId is complete, the cached entry is moved to the new key so later lookups take
            // the quick path. The cached product then gets the discovered data.
            if (discoveredProduct != null && !string.IsNullOrEmpty(jid))
            {
                // Lets get the easy way out
                if (_productDictionary.GetOrDefault(jid) is {} foundProduct)
                {
                    return foundProduct;
                }

                var productType = ProductTypeFactory.GetProductTypeByDiscoveredProduct(discoveredProduct);
                if(productType.Equals(ProductTypeFactory.AllProducts.ZaldeLio50) || productType.Equals(ProductTypeFactory.AllProducts.ZaldeLio90))
                {
                    if(JabberId.ParseOrInvalid(jid).IsComplete)
                    {
                        var product = _productDictionary.Values.FirstOrDefault(p => p?.ProductType.Equals(productType) == true && p.ProductInfo.PhysicalAddress == discoveredProduct.PhysicalAddress);
                        if(product != null)
                        {
                            string oldJabberId = product.ProductInfo.JabberId;
                            // jid is known to be absent as a key here, since the exact lookup
                            // above missed, and Add runs only after Remove succeeded, so the
                            // product keeps a single key.
                            if (_productDictionary.Remove(oldJabberId))
                            {
                                _productDictionary.Add(jid!, product);
                                _logger.Info($"Replacing jabberid on existing product {product.FriendlyName}: oldJabberId={oldJabberId}, newJabberId={jid}");
                            }

                            // The data update runs even when the re-key did not happen; the method
                            // then continues to the scan below rather than returning this product.
                            product.UpdateProductData(discoveredProduct);
                        }
                    }
                }
            }

            // Slow version
            return _productDictionary.Values.FirstOrDefault(product => discoveredProduct?.Matches(product?.ProductInfo) == true);
        }
    }
}
