/*
 * Defines a three-phase modular flow that starts with TV screen setup, then remote-control setup,
 * then done. Each phase type is given its component.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ModularTvScreenSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ModularTvScreenSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // The TV screen phase comes first here, the reverse of the remote-control flow, which
        // shares these phases and components.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.TvScreenSetup,
            ProductSetupPhaseTypes.ProvisioningRemoteControlSetupPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // Assignments are keyed by phase type, so writing the remote-control entry before the
        // TV-screen entry does not change the flow order set above.
        PhaseToComponentMapping[ProductSetupPhaseTypes.ProvisioningRemoteControlSetupPhase] 
            = ConnectedAudioPhases.RemoteControlSetupPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.TvScreenSetup] 
            = ConnectedAudioPhases.TvScreenSetupPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
