/*
 * Builds a two-phase flow, StandCalibration then Finalize, and binds each key to a
 * ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsStandCalibrationSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsStandCalibrationSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            // The closing key is Finalize rather than FinalizeFromSettings, but the constructor
            // still binds it to SettingsDonePhase.
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.StandCalibration,
                ProductSetupPhaseTypes.Finalize
            });

            PhaseToComponentMapping[ProductSetupPhaseTypes.StandCalibration] = ConnectedAudioPhases.StandCalibrationSetupPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Finalize] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
