/*
 * Defines a two-phase flow: the third-party speakers phase, then Done. Unlike
 * StageSoundBarFlowDefinition, Done here is bound to the settings-done component rather than
 * CommonPhases.DonePhase.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Software.Products.ProductSetup.SetupPhase;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ThirdPartySpeakersFlowDefinition : ProductSetupFlowDefinition
{
    public ThirdPartySpeakersFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
            ProductSetupPhaseTypes.ThirdPartySpeakers,
            ProductSetupPhaseTypes.Done);

        // The phase type and its component share a name here, so this step runs the component its
        // name suggests.
        PhaseToComponentMapping[ProductSetupPhaseTypes.ThirdPartySpeakers] = ConnectedAudioPhases.ThirdPartySpeakersPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.Done] = ConnectedAudioPhases.SettingsDonePhase();
    }
}
