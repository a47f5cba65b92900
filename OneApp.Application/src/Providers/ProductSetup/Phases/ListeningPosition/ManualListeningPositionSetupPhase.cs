/*
 * Lays out the manual listening-position flow. It covers stand or mount placement, a
 * manual-creation setup task, and info and edit screens for roles, distances and levels, then
 * speaker-group status, preset, latency, saving the group, naming and saving the name, in that
 * order. Unlike ListeningPositionSetupPhase, it has no microphone or automatic role-assignment
 * steps and no ComponentCanRetryFrom calls. It also saves twice: the speaker group before the
 * naming screen and the name after it.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Merge;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ListeningPosition;

public class ManualListeningPositionSetupPhase : ProductSetupPhase
{
    public ManualListeningPositionSetupPhase(ISetupTaskFactory setupTaskFactory, INavigationService navigationService) : base(setupTaskFactory)
    {
        // Same stand and mount components as ListeningPositionSetupPhase, built from the same
        // tasks and views.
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

        // Opens no screen and is marked to proceed automatically, ahead of the edit screens.
        var determineManualConfiguration = new ProductSetupComponent("manualSetupComponent")
            .AddTask(SetupTaskFactory.CreateListeningPositionManualCreationSetupTask())
            .AutomaticallyProceed();
        Components.Add(determineManualConfiguration);

        // Roles, distances and levels each get an info-screen component followed by an edit-screen
        // component, six components in all.
        var proceedToListeningPositionRoleEdit = new ProductSetupComponent("SetRoleInfo")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionRoleEditInfo));
        Components.Add(proceedToListeningPositionRoleEdit);

        var setListeningPositionRoleComponent = new ProductSetupComponent("SetRole")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionRoleEdit));
        Components.Add(setListeningPositionRoleComponent);

        var proceedToListeningPositionDistance = new ProductSetupComponent("SetDistanceInfo")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionDistanceEditInfo));
        Components.Add(proceedToListeningPositionDistance);

        var setListeningPositionDistanceComponent = new ProductSetupComponent("SetDistances")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionDistanceEdit));
        Components.Add(setListeningPositionDistanceComponent);

        var proceedToListeningPositionLevel = new ProductSetupComponent("SetLevelsInfo")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionLevelEditInfo));
        Components.Add(proceedToListeningPositionLevel);

        var setListeningPositionLevelComponent = new ProductSetupComponent("SetLevels")
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionLevelEdit));
        Components.Add(setListeningPositionLevelComponent);

        // Sets the speaker-group status without showing a screen, before preset and latency are
        // chosen.
        var determineZaldelioSpeakerIsIn = new ProductSetupComponent("SetZaldelioSpeakerStatus")
            .AddTask(SetupTaskFactory.CreateDetermineSpeakersInSpeakerGroupForManualTask())
            .AutomaticallyProceed();
        Components.Add(determineZaldelioSpeakerIsIn);

        var setPresetOnZaldelio = new ProductSetupComponent("setPresetOnZaldelioSpeakers")
            .AddTask(SetupTaskFactory.CreateDetermineDirectivityIncludedSpeakersTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToChoosePreset));
        Components.Add(setPresetOnZaldelio);

        // This component carries the name setPresetOnZaldelioSpeakers, the same as the component
        // before it, while running the latency tasks.
        var setListeningPositionSpeakerLatencyComponent = new ProductSetupComponent("setPresetOnZaldelioSpeakers")
            .AddTask(SetupTaskFactory.CreateDetermineZaldelioLatencyTask())
            .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionSpeakerLatency));
        Components.Add(setListeningPositionSpeakerLatencyComponent);

        // The speaker group is saved here, before the naming screen; the name is saved by a
        // separate component afterwards.
        var saveListeningPosition = new ProductSetupComponent("saveListeningPosition")
           .AddTask(SetupTaskFactory.CreateSaveSpeakerGroupForManualTask())
           .AutomaticallyProceed();
        Components.Add(saveListeningPosition);

        var setNameListeningPositionComponent = new ProductSetupComponent("setNameListeningPosition")
          .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToListeningPositionSetNameView));
        Components.Add(setNameListeningPositionComponent);

        // Last component; like every other component here marked AutomaticallyProceed, it has no
        // navigation task.
        var saveNameListeningPosition = new ProductSetupComponent("saveNameListeningPosition")
            .AddTask(SetupTaskFactory.CreateSaveListeningPositionNameTask())
            .AutomaticallyProceed();
        Components.Add(saveNameListeningPosition);
    }
}
