/*
 * Builds a two-phase flow that runs PowerLinkIdentifySpeakers and then Finalize. The constructor
 * binds the first phase to its PowerLink component and the closing phase to
 * ConnectedAudioPhases.SettingsDonePhase.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class PowerLinkSpeakersFlowDefinition : ProductSetupFlowDefinition
    {
        public PowerLinkSpeakersFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.PowerLinkIdentifySpeakers,
                ProductSetupPhaseTypes.Finalize,
            });

            PhaseToComponentMapping[ProductSetupPhaseTypes.PowerLinkIdentifySpeakers] = ConnectedAudioPhases.PowerLinkIdentifySpeakersPhase();
            // The closing key here is Finalize, not FinalizeFromSettings, yet it is still bound to
            // the SettingsDonePhase component the settings flows use.
            PhaseToComponentMapping[ProductSetupPhaseTypes.Finalize] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
