/*
 * Chooses firmware-update components for a product from its resolved product type. Background
 * update managers and full update managers use the Syrotec implementations only for types whose
 * capabilities set SupportsBaldwin, and the Play implementations otherwise. Update check managers
 * also use the app environment and an A/B toggle to decide between the Syrotec and Play checkers.
 * The injected services are stored once and passed into each component created.
 */
using OneApp.Syrotec;
using OneApp.Syrotec.Managers.DFU.Background;
using OneApp.Syrotec.Managers.DFU;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;

namespace OneApp.Application.Ble.Managers
{
    /// <summary>
    /// Holds no state of its own besides the injected services, and every call creates a new
    /// component.
    /// </summary>
    public class FirmwareUpdateFactory : OneApp.SharedPortableAudio.Interfaces.DFU.IFirmwareUpdateFactory
    {
        private readonly INetworkService _networkService;
        private readonly ICloudFirmwareChecker _cloudFirmwareChecker;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IAppConfiguration _appConfiguration;
        private readonly IABToggleManager _abToggleManager;
        private readonly ITinyMessengerHub _tinyMessengerHub;

        public FirmwareUpdateFactory(
            INetworkService networkService,
            ICloudFirmwareChecker cloudFirmwareChecker,
            IHttpClientFactory httpClientFactory,
            IAppConfiguration appConfiguration,
            IABToggleManager abToggleManager,
            ITinyMessengerHub tinyMessengerHub
       )
        {
            _networkService = networkService;
            _cloudFirmwareChecker = cloudFirmwareChecker;
            _httpClientFactory = httpClientFactory;
            _appConfiguration = appConfiguration;
            _abToggleManager = abToggleManager;
            _tinyMessengerHub = tinyMessengerHub;
        }

        public IBackgroundFirmwareUpdateManager GetBackgroundFirmwareUpdateManager(ProductInfo productInfo, IBleProduct bleProduct, IPortableProductConnector productConnector, Action<BackgroundSoftwareUpdateProgressInfo> progressCallback)
        {
            // Throws unless the product supports background updates and is also a Baldwin type. A
            // valid product with a null bleProduct yields null instead of a manager.
            if (!productInfo.SupportsBackgroundUpdates() || !IsBaldwin(productInfo))
                throw new NotSupportedException("Not supported");

            // The progress callback is assigned through the object initializer, which runs after
            // the manager's constructor.
            return bleProduct != null
                ? new SyrotecBackgroundFirmwareUpdateManager(bleProduct, _abToggleManager, productConnector, _tinyMessengerHub) { UpdateProgressCallback = progressCallback }
                : null;
        }

        /// <summary>
        /// The order of the checks matters. Baldwin-capable types always get the Syrotec checker
        /// whatever the environment. UseNewOtaService types get it in Production, and in Staging
        /// only while the toggle is on. Everything else, including an unresolved product type,
        /// falls back to the Play checker.
        /// </summary>
        public IFirmwareUpdateCheckManager GetUpdateCheckManager(ProductInfo productInfo)
        {
            var productType = ProductTypeFactory.GetByProductInfo(productInfo);

            // A null product type makes each comparison below false, because the null-conditional
            // chain yields null rather than true.
            if (productType?.Capabilities.TypeCapabilities.SupportsBaldwin == true)
            {
                return new SyrotecFirmwareUpdateCheckManager(_cloudFirmwareChecker, _httpClientFactory, _tinyMessengerHub);
            }

            if (_appConfiguration.AppEnvironment == AppEnvironment.Live && productType?.Capabilities.PortableAudioCapabilities.UseNewOtaService == true)
            {
                return new SyrotecFirmwareUpdateCheckManager(_cloudFirmwareChecker, _httpClientFactory, _tinyMessengerHub);
            }

            // Because && evaluates left to right, the toggle is read in every environment before
            // the environment is compared.
            if (_abToggleManager.IntegrationUpdateRepositoryCalranex950.IsOn && _appConfiguration.AppEnvironment == AppEnvironment.Integration && productType?.Capabilities.PortableAudioCapabilities.UseNewOtaService == true)
            {
                return new SyrotecFirmwareUpdateCheckManager(_cloudFirmwareChecker, _httpClientFactory, _tinyMessengerHub);
            }

            return new OneApp.Play.Managers.DFU.FirmwareUpdateCheckManager(_networkService, _cloudFirmwareChecker);
        }

        /// <summary>
        /// Cases skip the product-type checks and always get the Syrotec checker.
        /// </summary>
        public IFirmwareUpdateCheckManager GetSyrotecCaseFirmwareUpdateCheckManager()
        {
            return new SyrotecFirmwareUpdateCheckManager(_cloudFirmwareChecker, _httpClientFactory, _tinyMessengerHub);
        }

        public IPortableFirmwareUpdateManager GetUpdateManager(ProductInfo productInfo, IBlePortableAudioProduct blePortableAudioProduct, IPortableProductConnector productConnector)
        {
            // For Baldwin products the argument must be an SyrotecPortableAudioProduct. Any other
            // type makes this cast throw InvalidCastException.
            if (IsBaldwin(productInfo))
                return new SyrotecFirmwareUpdateManager(((SyrotecPortableAudioProduct)blePortableAudioProduct), productConnector, _abToggleManager);
            // The Play manager receives productInfo and the product, but not the connector.
            return new OneApp.Play.Managers.DFU.FirmwareUpdateManager(blePortableAudioProduct, productInfo);
        }


        /// <summary>
        /// Resolves the product type again on each call. An unresolved type counts as not Baldwin.
        /// </summary>
        private bool IsBaldwin(ProductInfo productInfo)
        {
            return ProductTypeFactory.GetByProductInfo(productInfo)?.Capabilities.TypeCapabilities.SupportsBaldwin == true;
        }
    }
}
