/*
 * Picks a cover color for the product during setup and hands it on to later steps. A color already
 * in parameters is passed on unchanged as a cover ColorParameter. Otherwise the task looks up
 * material information from the discovered product or the BLE product, and the asset manager
 * resolves a color from it. A color with an Id is then stored in both product info color maps, in
 * parameters.Color, as an executor parameter and in a ColorChangedMessage. The base implementation
 * runs afterwards in both cases.
 */
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Models.Content.Color;
using OneApp.Application.Factories;
using OneApp.Core.Models.Product;
using OneApp.Cloud.Framework;
using OneApp.Core.Models.Setup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// Finds Color from Extract or from Cached Color based on Product
/// </summary>
/// <remarks>For portable products Material Information Extract is already fetched in PopulatePortableAudioProductTask</remarks>
public class SetColorAutomaticallyTask : SetupTask<Boolean>
{
    private readonly IRepository _repository;
    private readonly IAssetManager _assetManager;
    private readonly ITinyMessengerHub _tinyMessengerHub;

    public SetColorAutomaticallyTask(IRepository repository, IAssetManager assetManager, ITinyMessengerHub tinyMessengerHub, IAppLoader appLoader) : base(appLoader)
    {
        _repository = repository;
        _assetManager = assetManager;
        _tinyMessengerHub = tinyMessengerHub;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // This might be overridden by SetColorTask from SetColorViewModel where user selects color
        if (parameters.Color is not null)
        {
            var colorMetadata = parameters.Color.Value;
            ColorParameter parameter = TaskParams.CreateColorParameter(colorMetadata.Id, "cover");

            // In this branch the ProductInfo color maps and the message hub are not touched; only
            // the executor gets the parameter.
            executionContext.SetupTaskExecutor.AddParameter(parameter);
        }
        else
        {
            MaterialInformation? materialInformation = null;
            // A discovered product takes precedence; the BLE product is used only when no
            // discovered product is present.
            if (parameters.DiscoveredProduct is not null)
            {
                var itemNumber = parameters.DiscoveredProduct.ItemNumber;
                var typeNumber = parameters.DiscoveredProduct.TypeNumber;
                materialInformation = await _repository.GetMaterialInformationAsync(typeNumber, itemNumber);
            }
            else if (parameters.BlePortableAudioProduct is not null)
            {
                var portableAudioProduct = parameters.BlePortableAudioProduct;
                var productTypeId = ProductTypeFactory.GetProductTypeByBleProduct(portableAudioProduct).CloudId;
                var serial = portableAudioProduct.Serial;
                // A missing cloud type id (Guid.Empty) or a null serial skips the lookup, leaving
                // materialInformation null.
                if (productTypeId != Guid.Empty && serial is not null)
                {
                    materialInformation = await _repository.GetMaterialInformationAsync(serial, productTypeId);
                }
            }

            var productType = parameters.ProductSetup?.ProductType;
            // The color is still requested when materialInformation is null, with the product type
            // as the only other input.
            ColorMetadata? color = await _assetManager.GetAndFetchColorAsync(productType, materialInformation);

            // Nothing is stored when ProductInfo is null, when no color comes back, or when its Id
            // is empty.
            if (parameters.ProductInfo is not null && color is var colorMetadata && colorMetadata.HasValue)
            {
                if (!String.IsNullOrEmpty(colorMetadata.Value.Id))
                {
                    StoreColorInProductInfo(parameters, colorMetadata.Value);
                    ColorParameter parameter = TaskParams.CreateColorParameter(colorMetadata.Value.Id, "cover");
                    parameters.Color = color;
                    executionContext.SetupTaskExecutor.AddParameter(parameter);
                    // The message carries both the Id and the Hex value of the chosen color.
                    _tinyMessengerHub.PublishAsync(new ColorChangedMessage(this, colorMetadata.Value.Id, colorMetadata.Value.Hex));
                }
            }
        }

        await base.OnExecuteAsync(parameters, executionContext, cancellationToken);
    }

    /// <summary>
    /// Writes the Id under the cover placement in both parameters.ProductInfo and
    /// parameters.Product.ProductInfo, creating empty maps first when they are null; both objects
    /// must be non-null here.
    /// </summary>
    private static void StoreColorInProductInfo(SetupParameters parameters, ColorMetadata color)
    {
        parameters.ProductInfo.ColorMap ??= [];
        parameters.Product.ProductInfo.ColorMap ??= [];
        parameters.ProductInfo.ColorMap["cover"] = color.Id;
        parameters.Product.ProductInfo.ColorMap["cover"] = color.Id;
    }
}
