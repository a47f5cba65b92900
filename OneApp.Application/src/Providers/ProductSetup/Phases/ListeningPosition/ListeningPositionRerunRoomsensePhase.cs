/*
 * Builds the ordered set of steps for re-running the room measurement from the listening position,
 * including optional external speakers, Zaldelio presets and latency. Each ProductSetupComponent
 * groups tasks from the setup task factory. The constructor appends the components, in this order,
 * to the Components collection inherited from ProductSetupPhase. Navigation tasks get
 * INavigationService methods as delegates, so no screen is opened while the phase is being built.
 * The role assignment error component names the first component as its retry point.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ListeningPosition;

public class ListeningPositionRerunRoomsensePhase : ProductSetupPhase
{
    public ListeningPositionRerunRoomsensePhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService)
        : base(setupTaskFactory)
    {
        // This uses the rerun preparation task where the room compensation phase uses its own
        // speaker determination task, but the component keeps the same name,
        // determineSpeakersInGroup.
        var determineSpeakersInGroup = new ProductSetupComponent("determineSpeakersInGroup")
            .AddTask(SetupTaskFactory.CreatePrepareForRerunRoomSenseTask())
            .AutomaticallyProceed();
        // Three tasks are added to this component in this order: read the listening position stand
        // position, check it, then navigate to the TV move screen.
        var standMoveToListeningPositionComponent = new ProductSetupComponent("standMoveToListeningPosition")
           .AddTask(SetupTaskFactory.CreateGetListeningPositionStandPositionTask())
           .AddTask(SetupTaskFactory.CreateCheckStandPositionTask())
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToTVMove));
        var selectExternalSpeakersComponent = new ProductSetupComponent("selectExternalSpeakers")
            .AddTask(SetupTaskFactory.CreateCheckForExternalSpeakersTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionIncludeSpeakersView));
        var setPresetOnZaldelioSpeakersComponent = new ProductSetupComponent("setPresetOnZaldelioSpeakers")
            .AddTask(SetupTaskFactory.CreateDetermineDirectivityIncludedSpeakersTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToChoosePreset));
        var speakerLatencyComponent = new ProductSetupComponent("speakerLatency")
            .AddTask(SetupTaskFactory.CreateDetermineZaldelioLatencyTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionSpeakerLatency));
        var optimizeListeningPositionNavigationComponent = new ProductSetupComponent("optimizeListeningPosition")
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToAutomaticRoleAssignment()));
        // Holds the task that decides whether to show the role assignment error. It passes
        // determineSpeakersInGroup to ComponentCanRetryFrom, so that variable must be declared
        // before this one.
        var automaticRoleAssignmentErrorComponent = new ProductSetupComponent("navigateToAutomaticRoleAssignmentComponentError")
            .AddTask(SetupTaskFactory.CreateShouldShowRoleAssignmentErrorTask())
            .ComponentCanRetryFrom(determineSpeakersInGroup)
            .AutomaticallyProceed();
        var saveRecalibrationComponent = new ProductSetupComponent("saveRecalibration")
            .AddTask(SetupTaskFactory.CreateSaveRecalibrationTask())
            .AutomaticallyProceed();
        // These Add calls set the sequence of components in the phase. Speaker determination comes
        // first, the three speaker option screens come before the role assignment navigation, and
        // saving the recalibration comes last.
        Components.Add(determineSpeakersInGroup);
        Components.Add(standMoveToListeningPositionComponent);
        Components.Add(selectExternalSpeakersComponent);
        Components.Add(setPresetOnZaldelioSpeakersComponent);
        Components.Add(speakerLatencyComponent);
        Components.Add(optimizeListeningPositionNavigationComponent);
        Components.Add(automaticRoleAssignmentErrorComponent);
        Components.Add(saveRecalibrationComponent);
    }
}
