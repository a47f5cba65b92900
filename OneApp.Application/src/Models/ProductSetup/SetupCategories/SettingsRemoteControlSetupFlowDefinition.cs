/*
 * Builds a two-step settings flow, RemoteControlFromSettings then FinalizeFromSettings, and binds
 * each key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsRemoteControlSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsRemoteControlSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.RemoteControlFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings
            });

            // The RemoteControlFromSettings key is bound to RemoteControlSetupFromSettingsPhase.
            // That factory name adds "Setup" and so does not match the key word for word.
            PhaseToComponentMapping[ProductSetupPhaseTypes.RemoteControlFromSettings] = ConnectedAudioPhases.RemoteControlSetupFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
