/*
 * Defines a two-phase flow: WisaSpeakers runs the Wisa search component, then Done runs the
 * settings-done component, the same Done binding the third-party speakers flow uses.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Software.Products.ProductSetup.SetupPhase;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class WisaSpeakersFlowDefinition : ProductSetupFlowDefinition
{
    public WisaSpeakersFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
            ProductSetupPhaseTypes.WisaSpeakers,
            ProductSetupPhaseTypes.Done);

        PhaseToComponentMapping[ProductSetupPhaseTypes.WisaSpeakers] = ConnectedAudioPhases.WisaSearchPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.Done] = ConnectedAudioPhases.SettingsDonePhase();
    }
}
