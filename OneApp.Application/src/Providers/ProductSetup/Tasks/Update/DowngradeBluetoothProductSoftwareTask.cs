/*
 * Downgrades a portable Bluetooth product by running the base class's update-with-retry path
 * toward whatever target version the setup parameters carry. No version comparison happens here,
 * so the step is a downgrade only because the setup flow supplies an older target. The constructor
 * hands most dependencies to the base and keeps its own references. OnExecuteAsync then either
 * starts the update or logs and returns.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Product.Errors;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    /// <summary>
    /// Software downgrade for bluetooth products
    /// </summary>
    public class DowngradeBluetoothProductSoftwareTask : UpdateBluetoothProductSoftwareTask
    {
        /// <summary>
        /// Upper bound on attempts; RunUpdateWithRetryAsync is defined in the base updater.
        /// </summary>
        private const int MaxAttempts = 3;
        private readonly IAppEssentialsService _appEssentialsService;
        private readonly ISessionManager _sessionManager;
        private readonly Core.Interfaces.Managers.IProductList _productList;
        private readonly IConnectOnLaunchManager _connectOnLaunchManager;
        private readonly IStorageService _storageService;

        /// <summary>
        /// Static, so every instance shares one logger, and it is named after this class so its
        /// entries are distinct from the base class's.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DowngradeBluetoothProductSoftwareTask));
        
        /// <summary>
        /// The base call lists the messenger hub before the connect-on-launch manager, unlike this
        /// constructor's parameter order, so keep that order when changing either signature.
        /// </summary>
        public DowngradeBluetoothProductSoftwareTask(
            IAppEssentialsService appEssentialsService,
            ISessionManager sessionManager,
            Core.Interfaces.Managers.IProductList productList,
            IConnectOnLaunchManager connectOnLaunchManager,
            ITinyMessengerHub tinyMessengerHub,
            IAppLoader appLoader,
            ISoftwareUpdateMonitor softwareUpdateMonitor,
            INetworkService networkService,
            IProductDiscoveryManager productDiscoveryManager,
            IStorageService storageService
        ) : base(appEssentialsService,
            sessionManager,
            productList,
            tinyMessengerHub,
            connectOnLaunchManager,
            appLoader,
            softwareUpdateMonitor,
            productDiscoveryManager)
        {
            _appEssentialsService = appEssentialsService;
            _sessionManager = sessionManager;
            _productList = productList;
            _connectOnLaunchManager = connectOnLaunchManager;
            // The storage service is the only dependency kept here that is not also passed to the
            // base constructor.
            _storageService = storageService;
        }

        /// <summary>
        /// Reuses the base update-with-retry path, with the target version the setup flow supplies.
        /// </summary>
        protected override async Task OnExecuteAsync(SetupParameters parameters,
                                                     SetupExecutionContext executionContext,
                                                     CancellationToken cancellationToken = default)
        {
            // Missing support or an empty target skips the downgrade without error; the log
            // message names only one of the three causes.
            if (parameters.Product is IPortableProduct product &&
                product.SoftwareUpdate != null &&
                !string.IsNullOrEmpty(parameters.SoftwareVersionTarget))
            {
                // The caller's token is passed through and the call is awaited, so a cancellation
                // or exception from the retry path reaches the setup flow unchanged.
                await RunUpdateWithRetryAsync(product, parameters.SoftwareVersionTarget, cancellationToken);
            }
            else
            {
                _logger.Debug(() => "Failed during setup - Product is not IPortableProduct");
            }
        }
    }
}
