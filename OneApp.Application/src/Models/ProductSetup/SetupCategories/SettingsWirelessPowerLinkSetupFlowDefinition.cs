/*
 * Defines a two-phase flow started from settings: the wireless power link phase, then the
 * settings-done phase. The constructor gives the order to the base CreatePhaseRelations and then
 * binds each of the two phase types to the component that runs it.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Software.Products.ProductSetup.SetupPhase;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class SettingsWirelessPowerLinkSetupFlowDefinition : ProductSetupFlowDefinition
{
    public SettingsWirelessPowerLinkSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
            ProductSetupPhaseTypes.WirelessPowerLinkFromSettings,
            ProductSetupPhaseTypes.SettingsDone);
        
        PhaseToComponentMapping[ProductSetupPhaseTypes.WirelessPowerLinkFromSettings] = ConnectedAudioPhases.WirelessPowerLinkFromSettingsPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.SettingsDone] = ConnectedAudioPhases.SettingsDonePhase();
    }
}
