/*
 * Builds a Wisa setup phase from four components, appended to the inherited Components list in
 * this order. The first navigates to the Wisa search view. The next three connect Wisa Mozart
 * products, update the Wisa output configuration and remove unwanted Wisa products. Only these
 * last three are marked with AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ConnectedSpeakers;

public class WisaSearchPhase : ProductSetupPhase
{
    public WisaSearchPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(
        setupTaskFactory)
    {
        var navigateToSearchComponent =
            new ProductSetupComponent("navigateToSearchComponent")
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToWisaSearchView));

        Components.Add(navigateToSearchComponent);

        var wisaConnectMozartComponent = new ProductSetupComponent("wisaConnectMozartComponent")
            .AddTask(setupTaskFactory.CreateConnectWisaMozartProductsTask())
            .AutomaticallyProceed();

        Components.Add(wisaConnectMozartComponent);

        var updateWisaSpeakerConfigurationComponent = new ProductSetupComponent("updateWisaSpeakerConfigurationComponent")
            .AddTask(SetupTaskFactory.CreateWisaOutputConfigurationTask())
            .AutomaticallyProceed();

        Components.Add(updateWisaSpeakerConfigurationComponent);

        var removeUnwantedWisaComponent = new ProductSetupComponent("removeUnwantedWisaComponent")
            .AddTask(setupTaskFactory.CreateRemoveUnwantedWisaProductsTask())
            .AutomaticallyProceed();

        Components.Add(removeUnwantedWisaComponent);
    }
}
