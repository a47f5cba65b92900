/*
 * Defines the fourteen-phase setup flow for these portable products. The constructor passes the
 * ordered phase list to CreatePhaseRelations for PhaseFlowMapping, then assigns exactly one
 * component to each listed phase in PhaseToComponentMapping. Most components come from
 * PortableAudioPhases; the colour picker comes from ConnectedAudioPhases, and the
 * determine-finalize and done steps come from CommonPhases. The assignments are keyed by phase
 * type, so their order here does not have to follow the list.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Setup flow for Hero portable products: the portable steps plus Bluetooth pairing checks and
/// Google Assistant readiness.
/// </summary>
public class HeroPortableSetupFlowDefinition : ProductSetupFlowDefinition
{
    public HeroPortableSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // The voice-assistant finalize phase directly follows the determine-finalize phase, so the
        // determine step is the one that routes into it.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningAssetPhase,
            ProductSetupPhaseTypes.ConnectedAudioAutoColorPhase,
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase,
            ProductSetupPhaseTypes.InAppPairingPortableProductBLEPhase,
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase,
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase,
            ProductSetupPhaseTypes.PortableAudioRenamePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetProductNamePhase,
            ProductSetupPhaseTypes.ProvisioningCheckAudioBluetoothPairingPhase,
            ProductSetupPhaseTypes.ProvisioningReadyForGoogleAssistantPhase,
            ProductSetupPhaseTypes.ProvisioningInAppPairingPhase,
            ProductSetupPhaseTypes.ConnectedAudioDetermineFinalizePhase,
            ProductSetupPhaseTypes.ConnectedAudioVoiceAssistantFinalizePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // The shared asset phase key is handled by the portable initialize component here, not by
        // the common asset component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningAssetPhase] = PortableAudioPhases.InitializePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioAutoColorPhase] = PortableAudioPhases.AutoColorPhase();
        // Creating the product and adding it to the cloud is a single component under the
        // create-product key. This list therefore has no separate configure-and-add-to-cloud
        // phase.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase] =
            PortableAudioPhases.CreatePortableProductAndAddToCloud();
        // This earlier BLE pairing uses false; ProvisioningInAppPairingPhase further down uses
        // true for the same component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.InAppPairingPortableProductBLEPhase] =
            PortableAudioPhases.InAppPairingPhase(false);
        // The update phase key gets the portable software update component and comes after the BLE
        // pairing in the list.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase] = PortableAudioPhases.SoftwareUpdatePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase] = ConnectedAudioPhases.ColorPickerPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.PortableAudioRenamePhase] = PortableAudioPhases.RenamePhase();
        // Two naming phases run back to back: the portable rename phase, then this
        // set-product-name phase.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetProductNamePhase] = PortableAudioPhases.SetProductNamePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningCheckAudioBluetoothPairingPhase] =
            PortableAudioPhases.CheckAudioBluetoothPairingPhase();
        // The assistant readiness phase sits between the Bluetooth pairing check and the second
        // in-app pairing step.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningReadyForGoogleAssistantPhase] =
            PortableAudioPhases.ReadyForGoogleAssistantPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningInAppPairingPhase] =
            PortableAudioPhases.InAppPairingPhase(true);
        // Determine-finalize uses the common component, as the other portable flow does. The
        // voice-assistant finalize phase that follows it uses a portable component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioDetermineFinalizePhase] = CommonPhases.DetermineFinalizePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioVoiceAssistantFinalizePhase] =
            PortableAudioPhases.VoiceAssistantFinalizePhase();
        // The common done component ends the flow as the last phase in the list.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] = CommonPhases.DonePhase();
    }
}
