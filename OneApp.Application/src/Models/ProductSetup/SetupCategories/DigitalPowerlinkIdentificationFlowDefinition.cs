/*
 * Defines a two-phase flow: the Digital Powerlink identify step, then setup done. The ordered list
 * goes to CreatePhaseRelations to form PhaseFlowMapping, and each of the two phase types is then
 * given its component.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class DigitalPowerlinkIdentificationFlowDefinition : ProductSetupFlowDefinition
{
    public DigitalPowerlinkIdentificationFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ConnectedAudioDigitalPowerlinkIdentifyPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioDigitalPowerlinkIdentifyPhase] =
            ConnectedAudioPhases.DigitalPowerlinkIdentifyPhase();
        // Like the other short settings flows here, this one ends with
        // ConnectedAudioPhases.SettingsDonePhase rather than CommonPhases.DonePhase.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
