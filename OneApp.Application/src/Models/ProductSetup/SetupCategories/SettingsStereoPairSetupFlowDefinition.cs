/*
 * Builds a two-step settings flow, StereoPair then FinalizeFromSettings, and binds each key to a
 * ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsStereoPairSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsStereoPairSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.StereoPair,
                ProductSetupPhaseTypes.FinalizeFromSettings,
            });

            // The StereoPair key is shared with the Mozart flow, but here it is bound to
            // StereoPairFromSettingsPhase instead of StereoPairPhase.
            PhaseToComponentMapping[ProductSetupPhaseTypes.StereoPair] = ConnectedAudioPhases.StereoPairFromSettingsPhase();    
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
