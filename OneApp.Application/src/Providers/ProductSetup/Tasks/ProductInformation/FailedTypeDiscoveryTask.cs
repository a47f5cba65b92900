/*
 * Marks discovery of the requested product type as failed: it sets an error message whose
 * description puts the check-if-on and BLE-discovery-failed texts on two lines, then always throws
 * a SetupTaskException naming the product setup.
 */
using System;

using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;

public class FailedTypeDiscoveryTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(OneApp.Application.Models.ProductSetup.SetupParameters parameters, OneApp.Application.Models.ProductSetup.SetupExecutionContext executionContext)
    {
        var description = $"{FeatureResources.ProductSetupCheckIfOn}{Environment.NewLine}{FeatureResources.ProductSetupBleDiscoverFailed}";
        ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupCannotFind, description);

        throw new SetupTaskException($"Failed to find product of type {parameters.ProductSetup}");
    }
}
