/*
 * Writes the name to the product and may then show brand protection support. The first component
 * starts loading and sets the name automatically; the second runs the should-show check before
 * navigating to the brand protection screen.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class SetProductNamePhase : ProductSetupPhase
    {
        public SetProductNamePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            var setNameComponent = new ProductSetupComponent("setNameOnProduct")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateSetNameOnProductTask())
                .AutomaticallyProceed();
            Components.Add(setNameComponent);

            // nameof yields the string "showBrandProtectionComponent", so renaming the variable
            // also renames the component.
            ProductSetupComponent showBrandProtectionComponent = new ProductSetupComponent(nameof(showBrandProtectionComponent))
                .AddTask(SetupTaskFactory.CreateShouldShowBrandProtectionTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToBrandProtectionSupport));
            Components.Add(showBrandProtectionComponent);
        }
    }
}
