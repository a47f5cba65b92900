/*
 * Defines a three-phase modular flow: remote-control setup, then TV screen setup, then setup done.
 * Each phase type is given its component by indexer assignment.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ModularRemoteControlSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ModularRemoteControlSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // ModularTvScreenSetupFlowDefinition lists these same three phases with the first two
        // swapped and maps them to the same components. Only the order of this list tells the two
        // flows apart.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningRemoteControlSetupPhase,
            ProductSetupPhaseTypes.TvScreenSetup,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);
        
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningRemoteControlSetupPhase] =
            ConnectedAudioPhases.RemoteControlSetupPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.TvScreenSetup] =
            ConnectedAudioPhases.TvScreenSetupPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
