/*
 * Defines the rerun-RoomSense listening-position flow as two phases, the rerun step and then setup
 * done. Each phase type is given its component by indexer assignment.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ListeningPositionRerunRoomSenseSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ListeningPositionRerunRoomSenseSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningListeningPositionRerunRoomSensePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // This phase type is separate from the room-compensation variant's
        // ProvisioningListeningPositionRoomCompensationPhase, so each of the two flows keys its
        // own component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningListeningPositionRerunRoomSensePhase] =
            ConnectedAudioPhases.ListeningPositionRerunRoomsensePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
