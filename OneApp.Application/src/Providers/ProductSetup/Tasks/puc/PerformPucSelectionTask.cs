/*
 * Starts PUC setup for the product using the PUC source setting stored on the parameters. When no
 * setting is stored, the task does nothing and leaves the context unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.PUC;

namespace OneApp.Application.Providers.ProductSetup.Tasks.puc;

public class PerformPucSelectionTask : SetupTask<bool>
{
    private IProductSetupInitializer         _productSetupInitializer;

    public PerformPucSelectionTask(IAppLoader appLoader, IProductSetupInitializer productSetupInitializer  ) : base(appLoader)
    {
        _productSetupInitializer = productSetupInitializer;
    }


    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // The null-conditional read turns null parameters into a null setting, so the initializer
        // is not called in that case.
        var pucFileSetting = parameters?.PUCSourceSetting;
        if(pucFileSetting != null)
        {
            await _productSetupInitializer.InitializePUCSetupAsync(parameters.Product, pucFileSetting);
        }
    }
}
