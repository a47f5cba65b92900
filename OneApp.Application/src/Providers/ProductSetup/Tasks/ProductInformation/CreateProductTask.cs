using OneApp.Application.Interfaces;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Product;
using OneApp.SharedPortableAudio.Models;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// Creates the product, and the second product of a dual setup, from the product info the populate
/// task stored. A portable product is handed the BLE product it is already connected through.
/// </summary>
public class CreateProductTask(IProductFactory productFactory, IAppLoader appLoader) : SetupTask<IProduct>(appLoader)
{
    private readonly IProductFactory _productFactory = productFactory;

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        parameters.ProductInfo.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.ProductInfo), "Needed parameter was null for CreateProductTask");

        parameters.Product = CreateProduct(parameters.ProductInfo, parameters);
        if (parameters.SecondProductInfo != null)
        {
            parameters.SecondProduct = CreateProduct(parameters.SecondProductInfo, parameters);
        }
    }

    private IProduct CreateProduct(ProductInfo productInfo, SetupParameters parameters)
    {
        var context = new CreateProductContext { BlePortableAudioProduct = parameters.BlePortableAudioProduct };
        var product = _productFactory.CreateProduct(productInfo, context);
        if (product == null)
        {
            ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();
            throw new SetupTaskException($"Failed to create product {productInfo.ProductType} serial {productInfo.Serial}");
        }

        Logger.Info($"Product created {product.ProductInfo.ProductType} name {product.ProductInfo.FriendlyName}");
        return product;
    }
}
