/*
 * Defines a two-phase stand-calibration flow, the calibration step and then setup done. Each phase
 * is given its component by phase type.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class ModularStandCalibrationSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ModularStandCalibrationSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningStandCalibrationSetupPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // The provisioning stand-calibration phase type takes
        // ConnectedAudioPhases.StandCalibrationSetupPhase, the only component specific to this
        // flow.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningStandCalibrationSetupPhase] =
            ConnectedAudioPhases.StandCalibrationSetupPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] =
            ConnectedAudioPhases.SettingsDonePhase();
    }
}
