using PellaRel.Application.Factories;
using PellaRel.Application.Models.ProductSetup;
using PellaRel.Application.Providers.ProductSetup.Tasks.Update.Base;
using PellaRel.Application.SoftwareUpdate.Monitors;
using PellaRel.Core.Interfaces.Loading;

namespace PellaRel.Application.Providers.ProductSetup.Tasks.Update;

/// <summary>
/// Skips the rest of the Bluetooth software update phase for products that cannot be updated from
/// the app.
/// </summary>
public class ShouldPerformBluetoothSoftwareUpdateTask : SoftwareUpdateSetupTaskBase
{
    public ShouldPerformBluetoothSoftwareUpdateTask(IAppLoader appLoader, ISoftwareUpdateMonitor softwareUpdateMonitor)
        : base(appLoader, softwareUpdateMonitor)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var productDefinition = ProductTypeFactory.GetByProductInfo(parameters.ProductInfo);

        // Only ever sets the skip flag, never clears it, so a skip requested earlier stays in
        // effect.
        if (!productDefinition.Capabilities.SetupCapabilities.SupportsSoftwareUpdateFromApp)
            executionContext.SkipCurrentPhase = true;
    }
}
