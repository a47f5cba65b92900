using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

/// <summary>
/// Sets up the cloud connection before the radio service, and runs both automatically.
/// </summary>
public class ConfigureProductWithAccountPhase : ProductSetupPhase
{
    public ConfigureProductWithAccountPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var cloudConfigureComponent = new ProductSetupComponent("ConfigureCloudConnection")
            .AddTask(SetupTaskFactory.CreateSetCloudConnectionProductTask())
            .AddTask(SetupTaskFactory.CreateSetRadioServiceOnProductTask())
            .AutomaticallyProceed();

        Components.Add(cloudConfigureComponent);
    }
}
