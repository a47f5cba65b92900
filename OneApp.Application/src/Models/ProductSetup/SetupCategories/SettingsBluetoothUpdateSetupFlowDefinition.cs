/*
 * Builds a two-step settings flow that runs BluetoothUpdateFromSettings and then
 * FinalizeFromSettings, binding each key to its component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsBluetoothUpdateSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsBluetoothUpdateSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.BluetoothUpdateFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // The update step comes from PortableAudioPhases.UpdateFromSettingsPhase.
            // SettingsSoftwareUpdateSetupFlowDefinition calls a method of the same name on
            // ConnectedAudioPhases, so the class prefix is what separates the two components.
            PhaseToComponentMapping[ProductSetupPhaseTypes.BluetoothUpdateFromSettings] = PortableAudioPhases.UpdateFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
