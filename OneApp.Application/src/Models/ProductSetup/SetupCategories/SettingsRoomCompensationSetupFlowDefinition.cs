/*
 * Builds a two-step settings flow, RoomCompensation then FinalizeFromSettings, and binds each key
 * to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsRoomCompensationSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsRoomCompensationSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.RoomCompensation,
                ProductSetupPhaseTypes.FinalizeFromSettings
            });

            // The RoomCompensation key and its RoomCompensationPhase component are the same ones
            // the Mozart setup flow uses. Only the closing phase here is settings-specific.
            PhaseToComponentMapping[ProductSetupPhaseTypes.RoomCompensation] = ConnectedAudioPhases.RoomCompensationPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
