/*
 * Downloads asset packages for the product type being set up and resolves a color for the product,
 * publishing that color to later tasks. Nothing happens when the network is unavailable. The
 * generic package is fetched first, then the color packages. Material information is then looked
 * up from the first item number in the product type's setup capabilities, and the asset manager
 * maps the product type and that material to a color.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Content.Color;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Application.Models.ProductSetup;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;


public class AssetColorFetchingTask : SetupTask<bool>
{
    private static readonly   ILogger _logger = LoggerFactory.CreateLogger(nameof(AssetColorFetchingTask));
    
    private IRepository         _repository;
    private IAssetManager       _assetManager;
    private INetworkService     _networkService;

    public AssetColorFetchingTask(IRepository repository, IAssetManager assetManager, INetworkService networkService, IAppLoader appLoader) : base(appLoader)
    {
        _repository = repository;
        _assetManager = assetManager;
        _networkService = networkService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        if (_networkService.IsNetworkAvailable)
        {
            try
            {
                var productType = parameters.ProductSetup.ProductType;
                await _assetManager.FetchGenericAssetPackageAsync(productType, false);
                await _assetManager.FetchColorAssetPackagesAsync(productType, false);
                MaterialInformation material = null;
                var first = parameters.ProductSetup.ProductType.Capabilities.SetupCapabilities.ItemNumberCapabilities
                    .ItemNumbers
                    ?.FirstOrDefault();
                // The key and the value of the first item number are passed as the two lookup
                // arguments.
                material = await _repository.GetMaterialInformationAsync(first.Value.Key, first.Value.Value);

                var productTypeMatch = parameters.ProductSetup.ProductType;
                var color = await _assetManager.GetAndFetchColorAsync(productTypeMatch, material);
                // A color counts only when it is present and has a non-empty ID. It is then stored
                // on the parameters and also added to the executor as a "cover" color parameter,
                // so both routes carry the same ID.
                if (color != null && !string.IsNullOrEmpty(color.Value.Id))
                {
                    var colorParameter = CreateColorParameter(color.GetValueOrDefault().Id, "cover");
                    parameters.Color = color;
                    executionContext.SetupTaskExecutor.AddParameter(colorParameter);
                }
            }
            catch (Exception ex)
            {
                
                // Any exception from the fetches or lookups is logged as a warning and swallowed,
                // so the task completes normally and no color is set.
                _logger.Warn(ex, "Fetching product assets failed during setup.");
            }
        }
    }
}
