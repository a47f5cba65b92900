/*
 * Copies the name given to the constructor onto the discovered product's FriendlyName. When
 * DiscoveredProduct is null or not a DiscoveredProduct instance, the task changes nothing, and no
 * other product object is renamed here.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Application.Models.ProductSetup;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class SetNameTask : SetupTask<String>
{
    private readonly String _productName;

    public SetNameTask(String productName, IAppLoader appLoader) : base(appLoader)
    {
        _productName = productName;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        if (parameters.DiscoveredProduct is DiscoveredProduct discoveredProduct)
        {
            discoveredProduct.FriendlyName = _productName;
        }
    }
}
