/*
 * Builds a two-step settings flow, ConnectedSpeakers then FinalizeFromSettings, and binds each key
 * to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsConnectedSpeakersFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsConnectedSpeakersFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.ConnectedSpeakers,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // ConnectedSpeakers has no FromSettings suffix in either its key or its factory name,
            // yet it is used here inside a settings flow.
            PhaseToComponentMapping[ProductSetupPhaseTypes.ConnectedSpeakers] = ConnectedAudioPhases.ConnectedSpeakersPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
