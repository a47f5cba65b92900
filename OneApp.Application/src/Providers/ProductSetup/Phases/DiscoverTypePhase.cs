/*
 * Configures the phase that works out which kind of product is being set up. Three components are
 * registered in a fixed order: a first discovery attempt, a second route through the hotspot
 * finder and a legacy product search, and a last component holding only the failed-discovery task.
 * Both discovery routes end with the same type-discovery check task. The constructor only builds
 * and registers components and takes no decisions itself; which components run at run time is left
 * to the shared phase machinery.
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
    public class DiscoverTypePhase : ProductSetupPhase
    {
        public DiscoverTypePhase(
            ISetupTaskFactory setupTaskFactory, 
            INavigationService navigationService) 
            : base(setupTaskFactory)
        {
            // The first discovery attempt starts with a setup loading task created with true. It
            // then runs the discovery task and the discovery check, and points its retry target
            // back at itself.
            ProductSetupComponent discoverTypeComponent = new ProductSetupComponent("DiscoverType");
            discoverTypeComponent.AddTask(SetupTaskFactory.CreateSetupLoadingTask(true))
                .AddTask(SetupTaskFactory.CreateDiscoverProductTypeTask())
                .AddTask(SetupTaskFactory.CreateCheckTypeDiscoveryTask())
                .ComponentCanRetryFrom(discoverTypeComponent)
                .AutomaticallyProceed();
            Components.Add(discoverTypeComponent);

            // Second route: check for hotspot support, get a hotspot finder, then search for a
            // legacy product with the arguments true and 15, and check discovery again.
            var wacHotspotComponent = new ProductSetupComponent("WacHotspot");
            wacHotspotComponent.AddTask(SetupTaskFactory.CreateCheckSupportsHotspotTask())
                .AddTask(SetupTaskFactory.CreateGetHotspotFinderTask())
                .AddTask(SetupTaskFactory.CreateFindLegacyProductTask(true, 15))
                .AddTask(SetupTaskFactory.CreateCheckTypeDiscoveryTask())
                .AutomaticallyProceed();
            Components.Add(wacHotspotComponent);

            // Registered last, after both discovery routes.
            var didFailComponent = new ProductSetupComponent("DidFail").AddTask(SetupTaskFactory.CreateFailedTypeDiscoveryTask())
                .AutomaticallyProceed();
            Components.Add(didFailComponent);
        }
    }
}
