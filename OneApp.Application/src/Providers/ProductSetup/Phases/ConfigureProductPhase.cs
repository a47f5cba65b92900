using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

/// <summary>
/// Runs these settings in one pass without waiting for user input. The name is set first and the
/// initial listening modes last.
/// </summary>
public class ConfigureProductPhase : ProductSetupPhase
{
    public ConfigureProductPhase(ISetupTaskFactory setupTaskFactory) : base(setupTaskFactory)
    {
        var configureComponent = new ProductSetupComponent("Configure")
            .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
            .AddTask(SetupTaskFactory.CreateSetNameOnProductTask(false))
            .AddTask(SetupTaskFactory.CreateSetLogReportingOnProductTask())
            .AddTask(SetupTaskFactory.CreateSetCredentialsOnProductTask())
            .AddTask(SetupTaskFactory.CreateSetSetupFlagOnProductTask())
            .AddTask(SetupTaskFactory.CreateAcceptTermsOnProductTask())
            .AddTask(SetupTaskFactory.CreateInitialListeningModesTask())
            .AutomaticallyProceed();

        Components.Add(configureComponent);
    }
}
