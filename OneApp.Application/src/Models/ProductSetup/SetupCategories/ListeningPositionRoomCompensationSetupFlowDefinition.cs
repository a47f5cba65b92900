/*
 * Defines a two-phase listening-position room-compensation flow that ends in setup done. Each
 * listed phase type is given a component keyed by that type.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ListeningPositionRoomCompensationSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ListeningPositionRoomCompensationSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningListeningPositionRoomCompensationPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // The factory here is ListeningPositionRoomCompensation, without the Phase suffix that
        // most factories carry. It fills the first of the two listed phases.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningListeningPositionRoomCompensationPhase] =
            ConnectedAudioPhases.ListeningPositionRoomCompensation();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
