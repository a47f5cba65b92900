/*
 * Builds a two-step settings flow that runs DowngradeFromSettings and then FinalizeFromSettings.
 * The downgrade step comes from PortableAudioPhases and the closing step from
 * ConnectedAudioPhases.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class SettingsBluetoothDowngradeSetupFlowDefinition : ProductSetupFlowDefinition
{
    public SettingsBluetoothDowngradeSetupFlowDefinition(IPhasesFacade phasesFacade) 
        : base(phasesFacade)
    {
        // The phases are passed as a collection expression instead of a new array. The order still
        // decides the sequence CreatePhaseRelations receives.
        PhaseFlowMapping = CreatePhaseRelations([
            ProductSetupPhaseTypes.DowngradeFromSettings,
            ProductSetupPhaseTypes.FinalizeFromSettings,
        ]);
        
        PhaseToComponentMapping[ProductSetupPhaseTypes.DowngradeFromSettings] = PortableAudioPhases.DowngradeFromSettingsPhase();     
        PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
    }
}
