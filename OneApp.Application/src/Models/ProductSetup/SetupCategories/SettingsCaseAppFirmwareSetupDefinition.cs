/*
 * Builds a two-step settings flow for the case app firmware update, from
 * CaseAppFirmwareUpdateFromSettings to FinalizeFromSettings. Both components come from
 * PortableAudioPhases.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class SettingsCaseAppFirmwareSetupDefinition : ProductSetupFlowDefinition
{
    public SettingsCaseAppFirmwareSetupDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
        {
            ProductSetupPhaseTypes.CaseAppFirmwareUpdateFromSettings,
            ProductSetupPhaseTypes.FinalizeFromSettings
        });

        PhaseToComponentMapping[ProductSetupPhaseTypes.CaseAppFirmwareUpdateFromSettings] = PortableAudioPhases.CaseAppFirmwarePhase();
        // Unlike most settings flows here, FinalizeFromSettings is bound to
        // CaseAppFirmwareDonePhase instead of ConnectedAudioPhases.SettingsDonePhase.
        PhaseToComponentMapping[ProductSetupPhaseTypes.FinalizeFromSettings] = PortableAudioPhases.CaseAppFirmwareDonePhase();
    }
}
