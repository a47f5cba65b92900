using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

/// <summary>
/// The connected audio product is populated before CreateCreateProductTask creates the product from
/// it.
/// </summary>
public class ConnectedAudioCreateProductPhase : ProductSetupPhase
{
    public ConnectedAudioCreateProductPhase(ISetupTaskFactory setupTaskFactory)
        : base(setupTaskFactory)
    {
        var component = new ProductSetupComponent("CreateConnectedAudioProduct")
            .AddTask(SetupTaskFactory.CreatePopulateConnectedAudioProductTask())
            .AddTask(SetupTaskFactory.CreateCreateProductTask())
            .AutomaticallyProceed();
        Components.Add(component);
    }
}
