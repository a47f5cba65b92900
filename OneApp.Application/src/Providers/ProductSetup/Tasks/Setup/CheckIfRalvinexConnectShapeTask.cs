/*
 * Switches a product to its shape image when it has a JalnoRo shape with a design ID. It first
 * checks that the product has info, supports JalnoRo shapes, is not already using the shape image
 * and reports a non-empty design ID. It then tries to fetch the shape assets and turns on the
 * shape image in the device cloud configuration. That configuration is written to the product
 * info, then to the repository, then to the local account copy.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.Shape;
using OneApp.Logging;
using ProductType = OneApp.Core.Models.Product.ProductType;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

public class CheckIfRalvinexConnectShapeTask : SetupTask<bool>
{
    /// <summary>
    /// These dependencies are lazy, so each service is resolved only when execution gets past the
    /// guards and reaches its first use.
    /// </summary>
    private readonly Lazy<IRepository>            _repository;
    private readonly Lazy<IAssetManager>          _assetManager;
    private readonly Lazy<IAccountManager>        _accountManager;
    private static readonly   ILogger             _logger = LoggerFactory.CreateLogger(nameof(CheckIfRalvinexConnectShapeTask));

    public CheckIfRalvinexConnectShapeTask(IAppLoader appLoader, Lazy<IRepository> repository, Lazy<IAssetManager> assetManager, Lazy<IAccountManager> accountManager ) : base(appLoader)
    {
        _repository = repository;
        _assetManager = assetManager;
        _accountManager = accountManager;
    }


    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var product = parameters.Product;
        
        if (product?.ProductInfo == null)
            return;

        // Only proceed if this product supports JalnoRo shapes
        if (product.ProductType?.Capabilities.TypeCapabilities.SupportsJalnoroShape != true)
            return;

        // Check if shape image is already enabled
        var isUsingShapeImage = product.ProductInfo.DeviceCloudConfiguration?.ProductImages?.UseShapeImage;
        if (isUsingShapeImage == true) 
            return;

        // Get shape status from product
        var shapeState = await product.Output.GetJalnoroShapeStatusAsync();
        
        if (string.IsNullOrEmpty(shapeState?.DesignId)) 
            return;

        // Try to fetch the shape assets
        try 
        {
            // A failed asset fetch is only logged; the shape image is still enabled below.
            await _assetManager.Value.FetchProductShapeAssetAsync(product.ProductInfo, null);
        }
        catch (Exception)
        {
            _logger.Warn($"Failed fetching assets for shape: {product.ProductInfo.FriendlyName}, ID: {shapeState.DesignId} (Could be because cloud doesnt have info on this shape)");
        }
        
        var config = product.ProductInfo.GetDeviceCloudConfigurationOrDefault();
        
        // A missing ProductImages section is created so the flag can be set on it; an existing
        // section keeps its other values.
        config.ProductImages ??= new ProductImages();
        
        config.ProductImages.UseShapeImage = true;
        product.ProductInfo.UpdateDeviceCloudConfiguration(config);
        
        // The repository is updated by the product's serial before the local copy is refreshed
        // from the same product info.
        await _repository.Value.UpdateDeviceSetupAsync(product.ProductInfo.Serial,config);
        await _accountManager.Value.UpdateProductLocallyAsync(product.ProductInfo);
    }
}
