/*
 * Defines a two-phase flow started from settings: Xbox pairing, then settings done. The
 * constructor sets that order through CreatePhaseRelations and assigns a component to each phase
 * type.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Software.Products.ProductSetup.SetupPhase;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class SettingsXboxPairingSetupFlowDefinition : ProductSetupFlowDefinition
{
    public SettingsXboxPairingSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
            ProductSetupPhaseTypes.XboxPairingFromSettings, 
            ProductSetupPhaseTypes.SettingsDone);
        
        // The pairing component comes from PortableAudioPhases, while the closing step reuses the
        // ConnectedAudioPhases settings-done component.
        PhaseToComponentMapping[ProductSetupPhaseTypes.XboxPairingFromSettings] = PortableAudioPhases.XboxPairingFromSettingsPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.SettingsDone] = ConnectedAudioPhases.SettingsDonePhase();
    }
}
