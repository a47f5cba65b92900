/*
 * Builds the full Dratedex setup flow in the constructor, in two steps. First PhaseFlowMapping is
 * set from an ordered list of fifteen phase types. Then PhaseToComponentMapping is given one
 * component for each of those fifteen types, taken from CommonPhases and ConnectedAudioPhases.
 * Both structures are keyed by the same ProductSetupPhaseTypes values, so adding or removing a
 * phase means editing the list and its indexer assignment together. The assignments follow the
 * list's order, which makes it easy to check them side by side.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Setup flow for the Dratedex sound system, with Wi-Fi, room compensation, speaker position and sound
/// direction steps in addition to the common ones.
/// </summary>
public class DratedexSoundSystemFlowDefinition : ProductSetupFlowDefinition
{
    public DratedexSoundSystemFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // Phases appear here in flow order. Product creation and the relationship check come
        // before Wi-Fi, and the software update sits between Wi-Fi and room compensation.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningAssetPhase,
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase,
            ProductSetupPhaseTypes.ConnectedAudioCheckRelationshipPhase,
            ProductSetupPhaseTypes.ConnectedAudioWifiPhase,
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase,
            ProductSetupPhaseTypes.ProvisioningRoomCompensationPhase,
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase,
            ProductSetupPhaseTypes.ProvisioningSpeakerPositionPhase,
            ProductSetupPhaseTypes.ProvisioningSoundDirectionPhase,
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase,
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductAndAddToCloudPhase,
            ProductSetupPhaseTypes.ConnectedDratedexAddToAccountPhase,
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductWithAccountPhase,
            ProductSetupPhaseTypes.ConnectedAudioCheckDtsFinalizePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // Only the asset, add-to-account and done phases take components from CommonPhases. The
        // other twelve come from ConnectedAudioPhases.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningAssetPhase] = CommonPhases.AssetPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase] = ConnectedAudioPhases.CreateProductPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCheckRelationshipPhase] = ConnectedAudioPhases.CheckRelationshipPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioWifiPhase] = ConnectedAudioPhases.WifiPhase();
        // The provisioning software-update phase type is served by the connected-audio UpdatePhase
        // component. So a phase type's prefix does not tell which factory supplies its component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase] = ConnectedAudioPhases.UpdatePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningRoomCompensationPhase] = ConnectedAudioPhases.RoomCompensationPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase] = ConnectedAudioPhases.ColorPickerPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningSpeakerPositionPhase] = ConnectedAudioPhases.SpeakerPositionPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningSoundDirectionPhase] = ConnectedAudioPhases.SoundDirectionPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase] = ConnectedAudioPhases.RenamePhase();
        // Configuration appears twice in the list. It comes first with this add-to-cloud phase
        // type, and again with ConfigureProductWithAccountPhase after the Dratedex add-to-account
        // step, which sits between the two.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductAndAddToCloudPhase] =
            ConnectedAudioPhases.ConfigureProductPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedDratedexAddToAccountPhase] = CommonPhases.AddToAccountPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductWithAccountPhase] =
            ConnectedAudioPhases.ConfigureProductWithAccountPhase();
        // The DTS-check finalize phase is handled by the DRATEDEX2 finalize component in this flow; the
        // generic non-Chromecast flow maps the same phase to the common finalize component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCheckDtsFinalizePhase] = ConnectedAudioPhases.DRATEDEX2FinalizePhase();
        // This full setup ends with CommonPhases.DonePhase, not the settings-done component used
        // by the short settings flows.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase] = CommonPhases.DonePhase();
    }
}
