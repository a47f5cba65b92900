/*
 * Registers the product with the user's account, and the phase is flagged as part of the user
 * flow. The first component shows setup loading, sets the region on the product and adds the
 * product to the account. The second component checks whether brand protection should be shown and
 * then navigates to its support page. The third component sets the product on a location.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Account;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class AddToAccountPhase : ProductSetupPhase
{
    public AddToAccountPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
        : base(setupTaskFactory)
    {
        IsPartOfUserFlow = true;

        var addToAccountComponent = new ProductSetupComponent("AddToAccount")
            .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
            .AddTask(SetupTaskFactory.CreateSetRegionOnProductTask())
            .AddTask(SetupTaskFactory.CreateAddToAccountTask())
            .AutomaticallyProceed();

        Components.Add(addToAccountComponent);

        // ShouldShowBrandProtectionTask sets SkipCurrentComponent when ShowBrandProtection is
        // false, and the brand protection navigation task follows it inside this same component.
        var showBrandProtectionComponent = new ProductSetupComponent("showBrandProtectionComponent")
            .AddTask(SetupTaskFactory.CreateShouldShowBrandProtectionTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToBrandProtectionSupport));

        Components.Add(showBrandProtectionComponent);

        var addToLocationComponent = new ProductSetupComponent("addToLocation")
           .AddTask(SetupTaskFactory.CreateSetProductOnLocationTask())
           .AutomaticallyProceed();
        Components.Add(addToLocationComponent);
    }
}
