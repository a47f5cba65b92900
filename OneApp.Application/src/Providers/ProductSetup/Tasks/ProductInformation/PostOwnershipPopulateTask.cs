using OneApp.Core.Models.Exceptions;
using OneApp.Application.Factories;
using OneApp.Application.Helpers;
using OneApp.Logging;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Setup;
using OneApp.Application.Models.ProductSetup;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

/// <summary>
/// When a product is provided by the certified provider they do not fill out the needed capabilities.
/// After the ownership we need to fill them out so we can gather all the needed capabilities.
/// </summary>
public class PostOwnershipPopulateTask : SetupTask<ProductInfo>
{
    /// <summary>
    /// Created once per type and shared by all instances.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PostOwnershipPopulateTask));

    public PostOwnershipPopulateTask(IAppLoader appLoader) : base(appLoader)
    {
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters,
    SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // The type is resolved from the info stored before ownership, before it is replaced at the
        // end of this step.
        var productType = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo);
        var productCapabilities = productType?.Capabilities;

        Unfinished.Maintenance.REFACTOR("Why can't we just use the one from connection manager always?");
        // Falls back to the BLE product held by the connected product when the parameter was never
        // set.
        var bleProduct = parameters.BlePortableAudioProduct;
        if (bleProduct is null && parameters.Product is IPortableProduct pProduct)
        {
            bleProduct = pProduct.GetPortableProduct();
        }

        if (bleProduct is null)
        {
            throw new ArgumentNullException(nameof(bleProduct));
        }

        // Force read of MAC address to ensure it's available for persistence
        var macAddressOp = await bleProduct.MACAddress.ValueTask;
        if (!macAddressOp.IsSuccess)
        {
            _logger.Error("Failed reading the mac address task");
        }

        var productInfo = PortableAudioInfoHelper.GetProductInformation(bleProduct);

        // Baldwin products keep the key from the earlier info, because the info read from the
        // product replaces the whole object.
        if (productCapabilities?.TypeCapabilities.SupportsBaldwin == true)
        {
            productInfo.Key = parameters.ProductInfo.Key;
        }

        parameters.ProductInfo = productInfo;
    }
}
