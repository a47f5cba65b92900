/*
 * Lays out the guided listening-position flow as twelve components added in order. They cover
 * stand or mount placement, the microphone view and its placement, choice of external speakers,
 * preset and latency for the included speakers, and automatic role assignment, followed by naming
 * and saving. Two error components run the role-assignment error check: the first names the
 * microphone component in ComponentCanRetryFrom, the second the speaker-selection component. Both
 * error components and the final save are marked AutomaticallyProceed.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ListeningPosition;

public class ListeningPositionSetupPhase : ProductSetupPhase
{
    public ListeningPositionSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        // The stand and mount components share the stand-connected check and differ only in the
        // stand-type check and the view they open.
        var standPositionComponent = new ProductSetupComponent("standPosition")
           .AddTask(SetupTaskFactory.CreateCheckStandConnectedTask())
           .AddTask(SetupTaskFactory.CreateCheckStandTypeIsFloorTask())
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionStandView));
        Components.Add(standPositionComponent);

        var mountPositionComponent = new ProductSetupComponent("mountPosition")
            .AddTask(SetupTaskFactory.CreateCheckStandConnectedTask())
            .AddTask(SetupTaskFactory.CreateCheckStandTypeIsMountTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionMountView));
        Components.Add(mountPositionComponent);

        var proceedToMicrophoneListeningPosition = new ProductSetupComponent("microphoneListeningPosition")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionMicrophoneView));
        Components.Add(proceedToMicrophoneListeningPosition);

        // Placed right after the microphone view, so its retry target is the component just before
        // it.
        var nagivateToMicError = new ProductSetupComponent("navigateToMicError")
            .AddTask(SetupTaskFactory.CreateShouldShowRoleAssignmentErrorTask())
            .ComponentCanRetryFrom(proceedToMicrophoneListeningPosition)
            .AutomaticallyProceed();
        Components.Add(nagivateToMicError);

        var proceedToPlaceMicrophoneListeningPosition = new ProductSetupComponent("placeMicrophoneListeningPosition")
           .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToPlaceMicrophoneView()));
        Components.Add(proceedToPlaceMicrophoneListeningPosition);

        var setCheckForProductExternalSpeakersComponent = new ProductSetupComponent("selectExternalSpeakers")
            .AddTask(SetupTaskFactory.CreateCheckForExternalSpeakersTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionIncludeSpeakersView));
        Components.Add(setCheckForProductExternalSpeakersComponent);

        // Directivity for the included speakers is determined before the preset screen opens.
        var setPresetOnZaldelio = new ProductSetupComponent("setPresetOnZaldelioSpeakers")
             .AddTask(SetupTaskFactory.CreateDetermineDirectivityIncludedSpeakersTask())
             .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToChoosePreset));
        Components.Add(setPresetOnZaldelio);

        // Latency is determined before the speaker-latency screen opens.
        var setListeningPositionSpeakerLatencyComponent = new ProductSetupComponent("speakerLatency")
            .AddTask(SetupTaskFactory.CreateDetermineZaldelioLatencyTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionSpeakerLatency));
        Components.Add(setListeningPositionSpeakerLatencyComponent);

        var proceedToAutomaticListeningPositionComponent = new ProductSetupComponent("optimizeListeningPosition")
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToAutomaticRoleAssignment()));
        Components.Add(proceedToAutomaticListeningPositionComponent);

        // Its retry target is selectExternalSpeakers, four components earlier, not the
        // role-assignment component just before it.
        var nagivateToAutomaticRoleAssignmentCompnentError = new ProductSetupComponent("navigateToAutomaticRoleAssignmentComponentError")
            .AddTask(SetupTaskFactory.CreateShouldShowRoleAssignmentErrorTask())
            .ComponentCanRetryFrom(setCheckForProductExternalSpeakersComponent)
            .AutomaticallyProceed();
        Components.Add(nagivateToAutomaticRoleAssignmentCompnentError);

        var setNameListeningPositionComponent = new ProductSetupComponent("setNameListeningPosition")
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionSetNameView));
        Components.Add(setNameListeningPositionComponent);

        // Runs a loading task before the save, opens no screen, and is the last component of the
        // phase.
        var saveListeningPosition = new ProductSetupComponent("saveListeningPosition")
           .AddTask(SetupTaskFactory.CreateStartLoadingTask())
           .AddTask(SetupTaskFactory.CreateSaveListeningPositionOptimizationTask())
           .AutomaticallyProceed();
        Components.Add(saveListeningPosition);
    }
}
