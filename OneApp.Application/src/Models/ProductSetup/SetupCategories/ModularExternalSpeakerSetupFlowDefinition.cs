/*
 * Defines a two-phase flow for connected external speakers, the connected-speakers step and then
 * setup done. Each phase is given its component by phase type.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ModularExternalSpeakerSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ModularExternalSpeakerSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningConnectedSpeakersPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // The provisioning connected-speakers phase is served by
        // ConnectedAudioPhases.ConnectedSpeakersPhase, the only place this component is mapped
        // here.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningConnectedSpeakersPhase] =
            ConnectedAudioPhases.ConnectedSpeakersPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
