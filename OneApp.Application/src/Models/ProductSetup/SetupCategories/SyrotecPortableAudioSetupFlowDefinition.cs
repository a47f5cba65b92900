/*
 * Builds the portable-audio setup flow. An ordered list of twelve phase types sets
 * PhaseFlowMapping, and then each of the twelve types is given a component. Eight come from
 * PortableAudioPhases, the colour picker and tutorial from ConnectedAudioPhases, and the
 * determine-finalize and done phases from CommonPhases.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Setup flow for Syrotec portable audio products: the phase list fixes the order, and the mapping
/// below fixes which component handles each phase.
/// </summary>
public class SyrotecPortableAudioSetupFlowDefinition : ProductSetupFlowDefinition
{
    public SyrotecPortableAudioSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // Auto colour runs before product creation and BLE in-app pairing. The software update is
        // followed by a background update phase, and both come before the colour picker and the
        // naming steps.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningAssetPhase,
            ProductSetupPhaseTypes.ConnectedAudioAutoColorPhase,
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase,
            ProductSetupPhaseTypes.InAppPairingPortableProductBLEPhase,
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase,
            ProductSetupPhaseTypes.BackgroundProvisioningUpdatePhase,
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase,
            ProductSetupPhaseTypes.PortableAudioRenamePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetProductNamePhase,
            ProductSetupPhaseTypes.ConnectedAudioProductTutorialFromSetupPhase,
            ProductSetupPhaseTypes.ConnectedAudioDetermineFinalizePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // The asset phase type is served by PortableAudioPhases.InitializePhase here, not the
        // CommonPhases.AssetPhase that the Dratedex flow uses.
        PhaseToComponentMapping[ProductSetupPhaseTypes.ProvisioningAssetPhase] = PortableAudioPhases.InitializePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioAutoColorPhase] = PortableAudioPhases.AutoColorPhase();
        // Product creation and adding to the cloud share one component here. The Dratedex flow
        // adds to the cloud in a later configure phase.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase] =
            PortableAudioPhases.CreatePortableProductAndAddToCloud();
        // InAppPairingPhase is the only factory call in this flow that takes an argument; it is
        // given false.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.InAppPairingPortableProductBLEPhase] =
            PortableAudioPhases.InAppPairingPhase(false);
        // The assignments below are not in list order, since the colour picker and naming are set
        // before the two update phases. Each is keyed by phase type, so the flow order still comes
        // from the list.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase] = ConnectedAudioPhases.ColorPickerPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.PortableAudioRenamePhase] = PortableAudioPhases.RenamePhase();
        // Rename and set-product-name are separate phases that follow one another in the list,
        // each with its own portable-audio component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetProductNamePhase] = PortableAudioPhases.SetProductNamePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase] = PortableAudioPhases.SoftwareUpdatePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.BackgroundProvisioningUpdatePhase] = PortableAudioPhases.BackgroundUpdatePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioProductTutorialFromSetupPhase] =
            ConnectedAudioPhases.ProductTutorialFromSetupPhase();
        // Finalize uses the determine-finalize phase type and CommonPhases component, unlike the
        // Dratedex flow's DRATEDEX2 finalize component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioDetermineFinalizePhase] = CommonPhases.DetermineFinalizePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] = CommonPhases.DonePhase();
    }
}
