using OneApp.Application.Interfaces.Uwb;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

/// <summary>
/// Runs the spatial interactions phase only when the phone supports UWB and the product type does;
/// otherwise the phase, with its feature screen, is skipped.
/// </summary>
public class CheckIfSpatialInteractionsSetupShouldBeRunTask(IUltraWideBandManager ultraWideBandManager, IAppLoader appLoader)
    : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var productSupportsUwb = parameters.Product?.ProductType?.Capabilities.TypeCapabilities.SupportsUwb == true;
        executionContext.SkipCurrentPhase = !(ultraWideBandManager.IsUwbSupported && productSupportsUwb);
        Logger.Info($"Check spatial interactions. Skipping {executionContext.SkipCurrentPhase}");
    }
}
