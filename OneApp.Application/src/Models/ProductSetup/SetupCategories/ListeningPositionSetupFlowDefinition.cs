/*
 * Defines the listening-position setup flow as two phases, the setup step and then done. Each
 * phase is given its component by phase type.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ListeningPositionSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ListeningPositionSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ConnectedAudioListeningPositionSetupPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // ManualListeningPositionSetupFlowDefinition keys this same phase type to
        // ManualListeningPositionSetupPhase instead. So the component, not the phase key, tells
        // the two flows apart.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioListeningPositionSetupPhase] =
            ConnectedAudioPhases.ListeningPositionSetupPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
