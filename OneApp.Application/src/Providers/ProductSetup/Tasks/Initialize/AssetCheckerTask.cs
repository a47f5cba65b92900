/*
 * Makes sure the asset packages a product needs during setup are fetched, but only while the
 * network is available; offline it does nothing. The generic package is awaited only when it is
 * not already stored, and otherwise it is fetched in the background. Color packages are then
 * fetched in the background, and external speaker assets are awaited for product types that
 * support external speakers. Fetch failures are logged as warnings and do not fail the setup step.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Initialize
{
    public class AssetCheckerTask : SetupTask<bool>
    {
        private readonly IAssetManager _assetManager;
        private readonly INetworkService _networkService;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AssetCheckerTask));

        public AssetCheckerTask(
            IAssetManager assetManager,
            INetworkService networkService,
            IAppLoader appLoader)
            : base(appLoader)
        {
            _assetManager = assetManager;
            _networkService = networkService;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, 
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            if (_networkService.IsNetworkAvailable)
            {
                ProgressMessage = new MessageBlock(FeatureResources.GeneralConnectingToProduct);

                try
                {
                    // This is null when no product setup is set, and it is passed on to the asset
                    // manager as it is.
                    var productType = parameters.ProductSetup?.ProductType;

                    if (_assetManager.HasGenericAssetPackage(productType))
                    {
                        // The fetch is started without being awaited, so setup carries on while it
                        // runs.
                        BackgroundTask.RunNonBlocking(_assetManager.FetchGenericAssetPackageAsync(productType), true);
                    }
                    else
                    {
                        // need to wait to fetch generic package to ensure setup works if product comes around long before e.g having gone to wifi account creation.
                        await _assetManager.FetchGenericAssetPackageAsync(productType);
                    }

                    BackgroundTask.RunNonBlocking(_assetManager.FetchColorAssetPackagesAsync(productType), true);

                    // external speaker assets needed for COA flow
                    if (productType.Capabilities.TypeCapabilities.SupportsExternalSpeakers)
                    {
                        await _assetManager.FetchExternalSpeakersAssetPackageAsync();
                    }
                }
                catch (Exception e)
                {
                    // Only exceptions raised or awaited inside the try reach this block, and the
                    // task still completes normally afterwards.
                    _logger.Warn(e, "Fetching product assets failed during setup.");
                }
            }
        }
    }
}
