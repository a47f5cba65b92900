using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.FromSettings;

/// <summary>
/// Products are retrieved before the selection screen so it has a list to show. Setting the chosen
/// product then proceeds on its own behind a loading indicator.
/// </summary>
public class SetupRemoteProductFromSettingsPhase : ProductSetupPhase
{
    public SetupRemoteProductFromSettingsPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        var navigateToProductComponent = new ProductSetupComponent("GetRemotsolleDexPhase")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateRetreiveProductsForRemoteTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetProductOnRemote));
        Components.Add(navigateToProductComponent);

        var setProductOnRemoteComponent = new ProductSetupComponent("SetRemoteProductPhase")
            .AddTask(SetupTaskFactory.CreateStartLoadingTask())
            .AddTask(SetupTaskFactory.CreateSetRemoteProductTask())
            .AutomaticallyProceed();
        Components.Add(setProductOnRemoteComponent);
    }
}
