using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Initialize;
using OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;
using OneApp.Application.Providers.ProductSetup.Tasks.SingleOwner;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    /// <summary>
    /// Builds the product locally, settles ownership, then registers it with the cloud account and
    /// loads assets for the product's current color.
    /// </summary>
    public class PortableAudioCreateProductPhase : ProductSetupPhase
    {
        public PortableAudioCreateProductPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService, IApplicationEvents applicationEvents) : base(setupTaskFactory)
        {
            var populateProductComponent = new ProductSetupComponent("PopulateProduct");
            // This loading task is created with false, while the one before product discovery in
            // the initialize phases is created with true.
            populateProductComponent.AddTask(SetupTaskFactory.CreateSetupLoadingTask(false))
                .AddTask(SetupTaskFactory.CreatePopulatePortableAudioProductTask())
                .AutomaticallyProceed();
            Components.Add(populateProductComponent);

            var handleOwnershipComponent = new ProductSetupComponent("CheckOwnership");
            // The ownership check runs before the proof-of-ownership screen, so it comes first in
            // this component.
            handleOwnershipComponent.AddTask(setupTaskFactory.CreateTask<CheckOwnershipTask>())
                .AddTask(setupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToProofOfOwnership(false)));
            Components.Add(handleOwnershipComponent);

            // Ownership cleanup and the following populate step run after the ownership screen and
            // before the product is created.
            var doneWithOwnershipComponent = new ProductSetupComponent("CleanUpOwnership")
                .AddTask(setupTaskFactory.CreateTask<CleanUpOwnershipTask>())
                .AutomaticallyProceed();
            Components.Add(doneWithOwnershipComponent);

            var ownershipMovedToCloudPopulate = new ProductSetupComponent("PostOwnershipPopulatsolleDex")
                .AddTask(setupTaskFactory.CreateTask<PostOwnershipPopulateTask>())
                .AutomaticallyProceed();
            Components.Add(ownershipMovedToCloudPopulate);

            // If creating the product fails, a retry starts again from PopulateProduct, so the
            // product data is rebuilt before the next attempt.
            var productCreateComponent = new ProductSetupComponent("CreateProduct")
                .AddTask(SetupTaskFactory.CreateCreateProductTask())
                .ComponentCanRetryFrom(populateProductComponent)
                .AutomaticallyProceed();
            Components.Add(productCreateComponent);

            var productSyncComponent = new ProductSetupComponent("AddProductToCloud")
                .AddTask(SetupTaskFactory.CreateAddToAccountTask())
                .AutomaticallyProceed();
            Components.Add(productSyncComponent);

            // The component name contains a space, so code that matches components by name has to
            // use the exact string.
            var ixnerenComponent = new ProductSetupComponent("Check Ixneren")
                .AddTask(setupTaskFactory.CreateTask<CheckIxnerenEligibilityTask>())
                .AutomaticallyProceed();
            Components.Add(ixnerenComponent);

            // The color is set automatically here, so this flow has no color picker screen.
            var productSetColor = new ProductSetupComponent("AutoColorPicker")
                .AddTask(SetupTaskFactory.CreateSetColorAutomaticallyTask())
                .AutomaticallyProceed();
            Components.Add(productSetColor);

            // Assets are loaded after the automatic color step, which lets them match the color
            // that was just set.
            var loadAssets = new ProductSetupComponent("LoadAssets")
                .AddTask(setupTaskFactory.CreateTask<LoadCurrentColorAssetsTask>())
                .AutomaticallyProceed();
            Components.Add(loadAssets);
        }
    }
}
