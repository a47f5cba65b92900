/*
 * Sets up an update flow for portable audio products that starts in the background. It checks for
 * an update, tries to start a background update where supported, navigates to the update
 * selection, and then runs a standard update. Each component is added to Components right after it
 * is built, so the order of declaration is also the order in the list.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;
using OneApp.Application.Providers.ProductSetup.Tasks.Update;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.PortableAudio;

public class BackgroundUpdatePhase : ProductSetupPhase
{
    public BackgroundUpdatePhase(ISetupTaskFactory setupTaskFactory)
        : base(setupTaskFactory)
    {
        var backgroundCheckUpdateComponent = new ProductSetupComponent("CheckUpdate")
            .AddTask(setupTaskFactory.CreateBackgroundCheckPortableAudioUpdateTask())
            .AutomaticallyProceed();
        Components.Add(backgroundCheckUpdateComponent);

        // Like the check component before it, this single-task component is marked with
        // AutomaticallyProceed.
        var startBackgroundUpdateIfSupported = new ProductSetupComponent("StartBackgroundUpdateIfSupported")
            .AddTask(setupTaskFactory.CreateStartBackgroundUpdateIfSupportedTask())
            .AutomaticallyProceed();
        Components.Add(startBackgroundUpdateIfSupported);

        // This component is built with the generic CreateTask and, unlike the two before it, has
        // no AutomaticallyProceed call. The standard update below uses it as its retry point.
        var selectUpdateTypeComponent = new ProductSetupComponent("NavigateToUpdateSelection")
            .AddTask(setupTaskFactory.CreateTask<GoToPortableProductCriticalUpdateTask>());
        Components.Add(selectUpdateTypeComponent);

        // DisableAutoOnOffTask and EnableAutoOnOffTask surround the software update and finish
        // tasks. The enable task is added after them within the same component.
        // ComponentCanRetryFrom points back at the update selection component.
        var standardUpdateCompoonent = new ProductSetupComponent("StandardUpdate")
            .AddTask(setupTaskFactory.CreateTask<DisableAutoOnOffTask>())
            .AddTask(SetupTaskFactory.CreateUpdateBluetoothProductSoftwareTask())
            .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask())
            .AddTask(setupTaskFactory.CreateTask<EnableAutoOnOffTask>())
            .ComponentCanRetryFrom(selectUpdateTypeComponent);

        Components.Add(standardUpdateCompoonent);
    }
}
