/*
 * Runs a foreground software update for portable audio products. It checks for an update, shows a
 * warning about updating both sides, links to the update, performs it, and checks whether setup
 * can proceed. The components are appended to Components directly after each is built, in this
 * order.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;
using OneApp.Application.Providers.ProductSetup.Tasks.Update;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.PortableAudio;

public class PortableAudioUpdatePhase : ProductSetupPhase
{
    public PortableAudioUpdatePhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService)
        : base(setupTaskFactory)
    {
        var callForegroundUpdateTask = new ProductSetupComponent("CheckUpdate")
            .AddTask(setupTaskFactory.CreateForegroundCheckPortableAudioUpdateTask())
            .AutomaticallyProceed();
        Components.Add(callForegroundUpdateTask);

        // The pre-update warning sits in its own component, which has no AutomaticallyProceed
        // call.
        var infoComponent = new ProductSetupComponent("SwUpdateBothSides")
            .AddTask(SetupTaskFactory.CreateTask<PreUpdateWarningTask>());
        Components.Add(infoComponent);

        var linkToSoftwareUpdate = new ProductSetupComponent("GoToUpdate")
         .AddTask(setupTaskFactory.CreateGoToSoftwareUpdateTask());
        Components.Add(linkToSoftwareUpdate);

        // The update and finish tasks share one component. Its retry point is the GoToUpdate
        // component, not the warning or the update check.
        var setupNavigationUpdateProductTask = new ProductSetupComponent("Update")
            .AddTask(setupTaskFactory.CreateTask<UpdateBluetoothProductSoftwareTask>())
            .AddTask(SetupTaskFactory.CreateFinishSoftwareUpdateTask())
            .ComponentCanRetryFrom(linkToSoftwareUpdate);

        Components.Add(setupNavigationUpdateProductTask);

        // The last component holds only the task that decides whether the flow can proceed after
        // the update.
        var canProceedAfterUpdate = new ProductSetupComponent("CanProceedAfterUpdate")
            .AddTask(setupTaskFactory.CreateTask<CanProceedAfterUpdateTask>());
        Components.Add(canProceedAfterUpdate);
    }
}
