/*
 * Builds a two-step settings flow, UpdateFromSettings then FinalizeFromSettings, and binds each
 * key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsSoftwareUpdateSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsSoftwareUpdateSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.UpdateFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // This calls ConnectedAudioPhases.UpdateFromSettingsPhase. The Bluetooth update flow
            // calls a method of the same name on PortableAudioPhases instead.
            PhaseToComponentMapping[ProductSetupPhaseTypes.UpdateFromSettings] = ConnectedAudioPhases.UpdateFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
