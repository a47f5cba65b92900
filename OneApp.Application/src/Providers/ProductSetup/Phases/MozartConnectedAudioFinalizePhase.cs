/*
 * Configures the final phase for Mozart connected audio products as a long, ordered list of
 * components. It starts with loading and adding the product to the account, then placing it on a
 * location. After that come checks for brand protection, modular setup, final setup, a classics
 * adapter, a shape product and a paired product. A cloud update follows, then Google setup and
 * Google Home navigation. Three Chromecast 2 screens come next, each behind its own continue
 * check, and a done navigation is registered last. IsPartOfUserFlow is set. Components that end in
 * a navigation screen have no AutomaticallyProceed call, and most of the others have one.
 */
using OneApp.Core.Interfaces;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging.Interfaces;
using OneApp.Core.Interfaces.ProductSetup;


namespace OneApp.Application.Providers.ProductSetup.Phases
{
    public class MozartConnectedAudioFinalizePhase : ProductSetupPhase
    {
        public MozartConnectedAudioFinalizePhase(ISetupTaskFactory setupTaskFactory,
            INavigationService navigationService) : base(setupTaskFactory)
        {
            IsPartOfUserFlow = true;
            // The setup loading task here is created with false. The DiscoverType and sound system
            // phases create it with true.
            var finalizeComponent = new ProductSetupComponent("Finalize")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(SetupTaskFactory.CreateAddToAccountTask())
                .AutomaticallyProceed();
            Components.Add(finalizeComponent);
            var locationComponent = new ProductSetupComponent("addToLocation")
                .AddTask(SetupTaskFactory.CreateSetProductOnLocationTask())
                .AutomaticallyProceed();
            Components.Add(locationComponent);

            // The brand protection check is added before the navigation task in the same
            // component. This component has no AutomaticallyProceed.
            var brandProtection = new ProductSetupComponent("showBrandProtectionComponent")
                .AddTask(SetupTaskFactory.CreateShouldShowBrandProtectionTask())
                .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToBrandProtectionSupport));
            Components.Add(brandProtection);

            // The component name contains a space, unlike the other names in this phase.
            var moularSetup = new ProductSetupComponent("Modular setup")
                .AddTask(SetupTaskFactory.CreateCheckIfNavigateToModularTask())
                .AutomaticallyProceed();
            Components.Add(moularSetup);
            
           var finalSetupComponent = new ProductSetupComponent("checkFinalSetup")
                .AddTask( SetupTaskFactory.CreateCheckFinalSetupTask())
                .AutomaticallyProceed();
            Components.Add(finalSetupComponent);

           var checkForClassicsAdapterComponent = new ProductSetupComponent("checkForClassicsAdapter")
               .AddTask(SetupTaskFactory.CreateCheckForClassicsAdapterTask())
               .AutomaticallyProceed();
           Components.Add(checkForClassicsAdapterComponent);
           // Each of these single-task check components is added right after it is built, so
           // registration follows the order written here.
           var checkIfShapeComponent = new ProductSetupComponent("checkIfShape")
               .AddTask(SetupTaskFactory.CreateCheckIfRalvinexConnectShapeTask())
               .AutomaticallyProceed();
           Components.Add(checkIfShapeComponent);          
           var addPairedProductComponent = new ProductSetupComponent("addPairedProduct")
               .AddTask(SetupTaskFactory.CreateAddPairedProductTask())
               .AutomaticallyProceed();
           Components.Add(addPairedProductComponent);
         
            // The start-loading task comes from the constructor parameter, and the cloud update
            // task comes from the inherited SetupTaskFactory property.
            var updateCloudComponent = new ProductSetupComponent("updateCloud")
                .AddTask(setupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateUpdateConfiguredSetupOnCloudTask())
                .AutomaticallyProceed();
            Components.Add(updateCloudComponent);
           
           // The Google setup check comes before the navigation to the Google Home setup complete
           // screen, in the same component.
           var finalizeNavigationComponent = new ProductSetupComponent("FinalizeNavigation")
               .AddTask(SetupTaskFactory.CreateCheckGoogleSetupTask())
               .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToSetupCompleteGoogleHome));
           Components.Add(finalizeNavigationComponent);

           var finalizeGoogleHome = new ProductSetupComponent("FinalizeGoogleHome")
               .AddTask(SetupTaskFactory.CreateStartLoadingTask())
               .AddTask(SetupTaskFactory.CreateNavigateToGoogleHomeTask())
               .AutomaticallyProceed();
           Components.Add(finalizeGoogleHome);

           // Each of the three Chromecast 2 components starts with its own
           // CreateContinueChromecast2FlowTask instance before its navigation. The navigation is a
           // lambda that passes null to the navigation method.
           var privacyComponent = new ProductSetupComponent("Chromecast2.0TermsAndPrivacy")
               .AddTask(SetupTaskFactory.CreateContinueChromecast2FlowTask())
               .AddTask(SetupTaskFactory.CreateNavigationTask(() => 
                   navigationService.NavigateToGoogleChromecast2TermsAndPrivacy(null)));
           Components.Add(privacyComponent);

           // The second of the three Chromecast 2 components, with the same continue-then-navigate
           // pattern as the one before it.
           var privacyHelpImproveComponent = new ProductSetupComponent("Chromecast2.0HelpImprove")
               .AddTask(SetupTaskFactory.CreateContinueChromecast2FlowTask())
               .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToGoogleChromecast2HelpImprove(null))
               );
           Components.Add(privacyHelpImproveComponent);

           // The last Chromecast 2 component, registered before "Done".
           var privacyChromecastComponent = new ProductSetupComponent("Chromecast2.0")
               .AddTask(SetupTaskFactory.CreateContinueChromecast2FlowTask())
               .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToGoogleChromecast2(null)));
           Components.Add(privacyChromecastComponent);
           
           // Registered last in the phase and marked to proceed automatically.
           var doneComponent = new ProductSetupComponent("Done")
               .AddTask(SetupTaskFactory.CreateDoneNavigationTask())
               .AutomaticallyProceed();
           Components.Add(doneComponent);      
        }
    }
}
