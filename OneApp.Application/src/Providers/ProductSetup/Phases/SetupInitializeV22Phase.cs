/*
 * Builds the setup initialization phase as an ordered list of components, each a chain of tasks
 * taken from the task factory. Components are added to the inherited Components list in this
 * order: asset check, final UI check, preselection check, power, lights, then product search.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Initialize;
using OneApp.Application.Providers.ProductSetup.Tasks.Power;
using OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases
{
    /// <summary>
    /// Same order as SetupInitializePhase, with three differences: colors are fetched during the
    /// asset check, and both the asset check and discovery use StartLoading.
    /// </summary>
    public class SetupInitializeV22Phase : ProductSetupPhase
    {
        public SetupInitializeV22Phase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
        {
            // The tasks run in the order added, so the loading screen starts before the asset
            // check, and color fetching comes after it.
            var assetChecker = new ProductSetupComponent("AssetCheck")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateAssetCheckerTask())
                .AddTask(SetupTaskFactory.CreateTask<AssetColorFetchingTask>())
                .AutomaticallyProceed();
            Components.Add(assetChecker);

            // nameof makes the component name "finalUIComponent", so renaming the variable renames
            // the component.
            ProductSetupComponent finalUIComponent = new ProductSetupComponent(nameof(finalUIComponent))
                .AddTask(SetupTaskFactory.CreateFinalUICheckTask());
            Components.Add(finalUIComponent);

            // Adds a loading indicator before the preselection check, which SetupInitializePhase
            // does not have.
            var discoverFollowupProduct = new ProductSetupComponent("CheckDiscovery")
                .AddTask(SetupTaskFactory.CreateStartLoadingTask())
                .AddTask(SetupTaskFactory.CreateCheckSetupPreselection())
                .AutomaticallyProceed();
            Components.Add(discoverFollowupProduct);

            // Power and Lights are not marked AutomaticallyProceed, unlike the loading components
            // around them.
            var waitForPower = new ProductSetupComponent("Power")
                .AddTask(SetupTaskFactory.CreateTask<NavigateToPowerTask>());
            Components.Add(waitForPower);

            var waitForLights = new ProductSetupComponent("Lights")
                .AddTask(SetupTaskFactory.CreateLightsTask());
            Components.Add(waitForLights);

            // The only SetupLoadingTask left in this phase is this one, created with true, since
            // the asset check here uses StartLoading instead.
            var findProduct = new ProductSetupComponent("FindProduct")
                .AddTask(SetupTaskFactory.CreateSetupLoadingTask(true))
                .AddTask(SetupTaskFactory.CreateFindProductTask())
                .AutomaticallyProceed();
            Components.Add(findProduct);
        }
    }
}
