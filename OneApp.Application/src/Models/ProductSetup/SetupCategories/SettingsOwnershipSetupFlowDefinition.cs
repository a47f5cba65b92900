/*
 * Builds a two-step settings flow, OwnershipFromSettings then FinalizeFromSettings. The ownership
 * component comes from PortableAudioPhases and the closing one from ConnectedAudioPhases.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsOwnershipSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsOwnershipSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.OwnershipFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // The factory is spelled OwnerShipFromSettingsPhase, with a capital S, while the key
            // is OwnershipFromSettings.
            PhaseToComponentMapping[ProductSetupPhaseTypes.OwnershipFromSettings] = PortableAudioPhases.OwnerShipFromSettingsPhase();    
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
