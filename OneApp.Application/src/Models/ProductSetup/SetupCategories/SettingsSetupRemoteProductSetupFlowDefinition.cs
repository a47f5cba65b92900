using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    /// <summary>
    /// Settings flow for setting up a remote product, ending on the settings done component.
    /// </summary>
    public class SettingsSetupRemoteProductSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsSetupRemoteProductSetupFlowDefinition(IPhasesFacade phasesFacade) 
            :base(phasesFacade)
        {
            // The remote product phase runs first; FinalizeFromSettings closes the chain.
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.SetupRemoteProductFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings
            });

            // Bound to the settings variant of the remote product setup component.
            PhaseToComponentMapping[ProductSetupPhaseTypes.SetupRemoteProductFromSettings] = ConnectedAudioPhases.SetupRemoteProductFromSettingsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
