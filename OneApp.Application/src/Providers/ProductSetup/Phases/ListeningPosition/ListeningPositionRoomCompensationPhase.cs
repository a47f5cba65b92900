/*
 * Builds a shorter listening position phase that only compensates for the room. It determines the
 * speakers, checks the stand position, opens the room compensation screen, checks for a role
 * assignment error and saves the result. These components are appended to the inherited Components
 * collection in the order of the Add calls.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Phases.ListeningPosition;

public class ListeningPositionRoomCompensationPhase : ProductSetupPhase
{
    public ListeningPositionRoomCompensationPhase(
        ISetupTaskFactory setupTaskFactory,
        INavigationService navigationService)
        : base(setupTaskFactory)
    {
        // This is the room compensation counterpart of the rerun phase's first component. It has
        // the same name but a different speaker determination task.
        var determineSpeakersInGroup = new ProductSetupComponent("determineSpeakersInGroup")
            .AddTask(SetupTaskFactory.CreateDetermineSpeakersForRoomCompensationTask())
            .AutomaticallyProceed();
        var standMoveToListeningPositionComponent = new ProductSetupComponent("standMoveToListeningPosition")
           .AddTask(SetupTaskFactory.CreateGetListeningPositionStandPositionTask())
           .AddTask(SetupTaskFactory.CreateCheckStandPositionTask())
           .AddTask(SetupTaskFactory.CreateNavigationTask(navigationService.NavigateToTVMove));
        var optimizeListeningPositionNavigationComponent = new ProductSetupComponent("optimizeListeningPosition")
            .AddTask(SetupTaskFactory.CreateNavigationTask(() => navigationService.NavigateToListeningPositionRoomCompensationOnly()));
        // The error check passes determineSpeakersInGroup to ComponentCanRetryFrom. Reordering the
        // declarations so that this one comes first would not compile.
        var automaticRoleAssignmentErrorComponent = new ProductSetupComponent("navigateToAutomaticRoleAssignmentComponentError")
            .AddTask(SetupTaskFactory.CreateShouldShowRoleAssignmentErrorTask())
            .ComponentCanRetryFrom(determineSpeakersInGroup)
            .AutomaticallyProceed();
        var roomCompensationComponent = new ProductSetupComponent("saveRoomCompensation")
            .AddTask(SetupTaskFactory.CreateSaveListeningPositionRoomCompensationTask())
            .AutomaticallyProceed();

        // The save component is added last, after the error check component, so saving follows the
        // navigation and error steps in the list.
        Components.Add(determineSpeakersInGroup);
        Components.Add(standMoveToListeningPositionComponent);
        Components.Add(optimizeListeningPositionNavigationComponent);
        Components.Add(automaticRoleAssignmentErrorComponent);
        Components.Add(roomCompensationComponent);
    }
}
