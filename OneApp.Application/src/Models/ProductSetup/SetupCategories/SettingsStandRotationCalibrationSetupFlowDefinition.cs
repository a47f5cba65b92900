/*
 * Builds a two-phase flow with the same keys as the stand calibration flow, StandCalibration then
 * Finalize. It binds each key to a ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class SettingsStandRotationCalibrationSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public SettingsStandRotationCalibrationSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.StandCalibration,
                ProductSetupPhaseTypes.Finalize
            });

            // The StandCalibration key is bound to StandRotationCalibrationSetupPhase here, so
            // this flow runs a different component under the same key as
            // SettingsStandCalibrationSetupFlowDefinition.
            PhaseToComponentMapping[ProductSetupPhaseTypes.StandCalibration] = ConnectedAudioPhases.StandRotationCalibrationSetupPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Finalize] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
