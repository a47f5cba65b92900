/*
 * Builds the Zaldelio hotspot setup flow. A ten-phase ordered list sets PhaseFlowMapping, and the
 * indexer assignments below attach components keyed by phase type, drawn from CommonPhases,
 * LegacyAudioPhases, ConnectedAudioPhases and StagedAudioPhases. In the list, the speaker is first
 * brought to a ready state and joined to its hotspot, then the product is created. A second
 * hotspot phase follows, then renaming, both colour pickers and finalize.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Setup flow for Zaldelio speakers, joined through a hotspot, with single and multipart colour
/// pickers.
/// </summary>
public class ZaldelioSpeakerSetupFlowDefinition : ProductSetupFlowDefinition
{
    public ZaldelioSpeakerSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // Two hotspot phases appear here. ZaldelioConnectToHotspotPhase comes before product
        // creation and ConnectedAudioHotspotPhase after it, and each has its own component.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ConnectedAudioInProductsAssetsPhase,
            ProductSetupPhaseTypes.ZaldelioReadyForSetupPhase,
            ProductSetupPhaseTypes.ZaldelioConnectToHotspotPhase,
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase,
            ProductSetupPhaseTypes.ConnectedAudioHotspotPhase,
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase,
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase,
            ProductSetupPhaseTypes.JalnoroEssentialMultipartColorPickerPhase,
            ProductSetupPhaseTypes.ConnectedAudioFinalizePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // The in-products assets phase type reuses CommonPhases.AssetPhase, the component the
        // Dratedex flow gives its provisioning asset phase.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioInProductsAssetsPhase] = CommonPhases.AssetPhase();
        // The ready-for-setup and connect-to-hotspot components come from LegacyAudioPhases, which
        // no other flow here uses.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ZaldelioReadyForSetupPhase] = LegacyAudioPhases.ReadyForSetupPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ZaldelioConnectToHotspotPhase] = LegacyAudioPhases.ConnectToHotspotPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase] = ConnectedAudioPhases.CreateProductPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioHotspotPhase] = StagedAudioPhases.HotspotPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase] = ConnectedAudioPhases.RenamePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase] = ConnectedAudioPhases.ColorPickerPhase();
        // The multipart colour picker phase type has the Jalnoro prefix. In this flow it follows
        // the single colour picker and is served by StagedAudioPhases.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.JalnoroEssentialMultipartColorPickerPhase] =
            StagedAudioPhases.MultipartColorPickerPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedDratedexAddToAccountPhase] = CommonPhases.AddToAccountPhase();
        // Finalize uses StagedAudioPhases.FinalizePhase under the plain
        // ConnectedAudioFinalizePhase type, not the DTS-check or determine-finalize types used by
        // the Dratedex and Syrotec flows.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioFinalizePhase] = StagedAudioPhases.FinalizePhase();
    }
}
