/*
 * Builds a two-step settings flow, TvScreenSetupSettingsPreferences then FinalizeFromSettings, and
 * binds each key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsTvScreenSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsTvScreenSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.TvScreenSetupSettingsPreferences,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // The TvScreenSetupSettingsPreferences key is bound to TvScreenSetupPhase, a factory
            // with a shorter name than the key.
            PhaseToComponentMapping[ProductSetupPhaseTypes.TvScreenSetupSettingsPreferences] = ConnectedAudioPhases.TvScreenSetupPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
