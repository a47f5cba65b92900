/*
 * Marks the current setup phase to be skipped when the product described by the setup parameters
 * cannot take software updates from the app.
 */
using OneApp.Application.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

public class ShouldPerformBluetoothSoftwareUpdateTask : SoftwareUpdateSetupTaskBase
{
    public ShouldPerformBluetoothSoftwareUpdateTask(IAppLoader appLoader, ISoftwareUpdateMonitor softwareUpdateMonitor)
        : base(appLoader, softwareUpdateMonitor)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var productDefinition = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo);

        // Setting the flag is the only effect here; when app updates are supported, the execution
        // context is left unchanged.
        if (!productDefinition.Capabilities.SetupCapabilities.SupportsSoftwareUpdateFromApp)
            executionContext.SkipCurrentPhase = true;
    }
}
