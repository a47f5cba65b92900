/*
 * Builds a two-step settings flow, SpeakerPositionFromSettings then FinalizeFromSettings, and
 * binds each key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsSpeakerPositionSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsSpeakerPositionSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.SpeakerPositionFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });
         
            // The speaker position step uses its own settings-specific factory, and the flow
            // closes with the shared SettingsDonePhase component.
            PhaseToComponentMapping[ProductSetupPhaseTypes.SpeakerPositionFromSettings] = ConnectedAudioPhases.SpeakerPositionFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
