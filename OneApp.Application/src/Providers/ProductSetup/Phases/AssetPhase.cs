/*
 * Defines a phase with one component, "AssetCheck", that starts a loading task and then runs the
 * asset checker, marked with AutomaticallyProceed. BluetoothInitializePhase opens with the same
 * component.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class AssetPhase : ProductSetupPhase
{
    public AssetPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var checkAssetsComponent = new ProductSetupComponent("AssetCheck")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateAssetCheckerTask())
            .AutomaticallyProceed();
        Components.Add(checkAssetsComponent);
    }
}
