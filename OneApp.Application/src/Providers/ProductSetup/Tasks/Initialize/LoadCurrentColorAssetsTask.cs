/*
 * Fetches the color asset package for the product's chosen color during setup, but only when the
 * network is up and a color has been chosen; otherwise it does nothing. The fetch is awaited, and
 * a progress message is shown while it runs.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Initialize
{ 
    public class LoadCurrentColorAssetsTask : SetupTask<bool>
    {
        private readonly IAssetManager _assetManager;
        private readonly INetworkService _networkService;

        public LoadCurrentColorAssetsTask(
            IAssetManager assetManager,
            INetworkService networkService,
            IAppLoader appLoader)
            : base(appLoader)
        {
            _assetManager = assetManager;
            _networkService = networkService;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext context, CancellationToken cancellationToken = default)
        {
            // The property pattern checks Color for null and also captures it as color, whose Id
            // is used in the fetch below.
            if (_networkService.IsNetworkAvailable && parameters.Color is { } color)
            {
                ProgressMessage = new MessageBlock(FeatureResources.AssetCheckerFetchingResources);

                // Just ensure the asset is fetched if missing. Done in the background if the package already exist.
                await _assetManager.FetchColorAssetPackageAsync(parameters.ProductSetup.ProductType, color.Id);
            }
        }
    }
}
