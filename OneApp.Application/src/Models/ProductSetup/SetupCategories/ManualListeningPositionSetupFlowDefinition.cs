/*
 * Defines the manual listening-position flow as two phases, the setup step and then done. Each
 * phase is given its component by phase type.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ManualListeningPositionSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ManualListeningPositionSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ConnectedAudioListeningPositionSetupPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // The phase type is the same one the non-manual listening-position flow uses. Only this
        // component choice makes the flow manual, so changing it merges the two flows' behaviour.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioListeningPositionSetupPhase] =
            ConnectedAudioPhases.ManualListeningPositionSetupPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
