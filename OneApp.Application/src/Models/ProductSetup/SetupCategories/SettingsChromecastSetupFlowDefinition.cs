/*
 * Builds a two-step settings flow, ChromecastFromSettings then FinalizeFromSettings, and binds
 * each key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsChromecastSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsChromecastSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.ChromecastFromSettings,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // The ChromecastFromSettings key is bound to ChromecastPhase, a factory whose name
            // lacks the FromSettings suffix the key carries.
            PhaseToComponentMapping[ProductSetupPhaseTypes.ChromecastFromSettings] = ConnectedAudioPhases.ChromecastPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
