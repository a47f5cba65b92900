/*
 * Builds a two-step flow, PUCInitialize followed by FinalizeFromSettings, and binds each step to a
 * ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class PUCIntroFlowDefinition : ProductSetupFlowDefinition
{
    public PUCIntroFlowDefinition(IPhasesFacade phasesFacade)
        : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
        {
            ProductSetupPhaseTypes.PUCInitialize,
            ProductSetupPhaseTypes.FinalizeFromSettings,
        });

        PhaseToComponentMapping[ProductSetupPhaseTypes.PUCInitialize] = ConnectedAudioPhases.PUCInitializePhase();
        // The final step reuses SettingsDonePhase, the same closing component that most of the
        // Settings flows in this folder use.
        PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
    }
}
