/*
 * Builds a two-step settings flow, ChooseLanguageFromSettings then FinalizeFromSettings, and binds
 * each key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsChooseLanguageSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsChooseLanguageSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.ChooseLanguageFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // The language step has its own settings-specific factory, and the flow closes with
            // the shared SettingsDonePhase component.
            PhaseToComponentMapping[ProductSetupPhaseTypes.ChooseLanguageFromSettings] = ConnectedAudioPhases.ChooseLanguageFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
