/*
 * Defines the setup flow for this sound system. The constructor passes a fifteen-phase ordered
 * list to CreatePhaseRelations for PhaseFlowMapping, then assigns connected-audio, common and
 * Shape components in PhaseToComponentMapping by phase type. The flow follows the connected-audio
 * path of Wi-Fi, update, naming and account steps, with a Chromecast step added after Wi-Fi. It
 * ends with the Shape design steps instead of the DTS-check finalize phase that the Dratedex and
 * generic flows use.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Setup flow for the Jalnoro Shape sound system: the connected-audio steps plus Chromecast and
/// the Shape design steps.
/// </summary>
public class JalnoroShapeSoundSystemSetupFlowDefinition : ProductSetupFlowDefinition
{
    public JalnoroShapeSoundSystemSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // The Shape design steps come after the account steps, so the product is already
        // configured with the account before design lookup.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningAssetPhase,
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase,
            ProductSetupPhaseTypes.ConnectedAudioCheckRelationshipPhase,
            ProductSetupPhaseTypes.ConnectedAudioWifiPhase,
            ProductSetupPhaseTypes.ConnectedAudioChromecastPhase,
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase,
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase,
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase,
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductAndAddToCloudPhase,
            ProductSetupPhaseTypes.ConnectedDratedexAddToAccountPhase,
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductWithAccountPhase,
            ProductSetupPhaseTypes.ShapeAskSkipShapeDesignPhase,
            ProductSetupPhaseTypes.ShapeFindShapeDesignPhase,
            ProductSetupPhaseTypes.FinalizeShapeSetupPhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // Thirteen of the fifteen listed phases are assigned here. ProvisioningAssetPhase and
        // ConnectedAudioSetupDonePhase are in the list but get no entry from this constructor.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase] = ConnectedAudioPhases.CreateProductPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCheckRelationshipPhase] = ConnectedAudioPhases.CheckRelationshipPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioWifiPhase] = ConnectedAudioPhases.WifiPhase();
        // Of these flow definitions, only this one maps the Chromecast phase. It runs between the
        // Wi-Fi and software update phases.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioChromecastPhase] = ConnectedAudioPhases.ChromecastPhase();
        // As in the Dratedex flow, the update key gets the connected-audio update component rather
        // than the portable one.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ProvisioningSoftwareUpdatePhase] = ConnectedAudioPhases.UpdatePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioColorPickerPhase] = ConnectedAudioPhases.ColorPickerPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase] = ConnectedAudioPhases.RenamePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductAndAddToCloudPhase] =
            ConnectedAudioPhases.ConfigureProductPhase();
        // This flow reuses the add-to-account key named for Dratedex, mapped to the common
        // component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedDratedexAddToAccountPhase] = CommonPhases.AddToAccountPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductWithAccountPhase] =
            ConnectedAudioPhases.ConfigureProductWithAccountPhase();
        // The ask-skip phase comes before the find-design phase in the list, letting the user
        // decline before a search is made.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ShapeAskSkipShapeDesignPhase] = ShapeAudioPhases.AskSkipShapeDesignPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ShapeFindShapeDesignPhase] = ShapeAudioPhases.FindShapeDesignPhase();
        // The Shape finalize component takes the place of the DTS-check finalize phase and is the
        // last phase before done.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.FinalizeShapeSetupPhase] = ShapeAudioPhases.FinalizeShapeSetupPhase();
    }
}
