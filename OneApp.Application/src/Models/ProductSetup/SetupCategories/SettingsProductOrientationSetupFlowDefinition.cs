/*
 * Builds a two-step settings flow, ProductOrientationFromSettings then FinalizeFromSettings, and
 * binds each key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsProductOrientationSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsProductOrientationSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.ProductOrientationFromSettings,  
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // The orientation step uses a settings-specific factory, and the flow closes with the
            // shared SettingsDonePhase component.
            PhaseToComponentMapping[ProductSetupPhaseTypes.ProductOrientationFromSettings] = ConnectedAudioPhases.ProductOrientationFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
