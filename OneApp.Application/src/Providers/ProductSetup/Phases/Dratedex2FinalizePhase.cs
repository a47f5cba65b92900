/*
 * Finishes setup along one of two paths, chosen by the product software, and the phase is flagged
 * as part of the user flow. NormalFinalize requires software other than iCast5 and iCast5Mr before
 * it navigates to the product added screen. Dratedex2FinalizeNavigation requires iCast5 or
 * iCast5Mr, cast support and a Google setup check before it navigates to the Google Home
 * setup-complete screen. A last component, marked with AutomaticallyProceed, navigates to Google
 * Home.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks;
using OneApp.Application.Providers.ProductSetup.Tasks.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;

namespace OneApp.Application.Providers.ProductSetup.Phases;

public class Dratedex2FinalizePhase : ProductSetupPhase
{
    public Dratedex2FinalizePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        IsPartOfUserFlow = true;

        var finalizeComponent = new ProductSetupComponent("NormalFinalize")
           .AddTask(SetupTaskFactory.CreateProductSoftwareTask(c => c != ProductSoftware.iCast5 && c != ProductSoftware.iCast5Mr, true))
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToProductAdded));
        Components.Add(finalizeComponent);

        var dratedex2FinalizeNavigation = new ProductSetupComponent("Dratedex2FinalizeNavigation")
           .AddTask(SetupTaskFactory.CreateProductSoftwareTask(c => c == ProductSoftware.iCast5 || c == ProductSoftware.iCast5Mr, true))
           .AddTask(SetupTaskFactory.CreateCheckCapabilityTask(c => c.SetupCapabilities.SupportsCast, true))
           .AddTask(SetupTaskFactory.CreateCheckGoogleSetupTask())
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetupCompleteGoogleHome));
        Components.Add(dratedex2FinalizeNavigation);

        var navigateToGoogleHome = new ProductSetupComponent("FinalizeGoogleHome")
           .AddTask(SetupTaskFactory.CreateNavigateToGoogleHomeTask())
           .AutomaticallyProceed();
        Components.Add(navigateToGoogleHome);
    }
}
