/*
 * Builds the setup flow for products that go straight from the relationship check to naming. The
 * constructor hands a nine-phase ordered list to CreatePhaseRelations and stores the result in
 * PhaseFlowMapping. It then fills PhaseToComponentMapping, keyed by the same phase types, with the
 * component for each phase it assigns. A phase added to the list gets a component from this
 * constructor only if a matching entry is also assigned below.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Setup flow for products without Chromecast; it has no Wi-Fi, update or Chromecast phases.
/// </summary>
public class GenericNonChromecastSetupFlowDefinition : ProductSetupFlowDefinition
{
    public GenericNonChromecastSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ProvisioningAssetPhase,
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase,
            ProductSetupPhaseTypes.ConnectedAudioCheckRelationshipPhase,
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase,
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductAndAddToCloudPhase,
            ProductSetupPhaseTypes.ConnectedDratedexAddToAccountPhase,
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductWithAccountPhase,
            ProductSetupPhaseTypes.ConnectedAudioCheckDtsFinalizePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        // Only seven of the nine listed phases are assigned here. ProvisioningAssetPhase and
        // ConnectedAudioSetupDonePhase are in the list but get no entry from this constructor.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCreateProductPhase] = ConnectedAudioPhases.CreateProductPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCheckRelationshipPhase] = ConnectedAudioPhases.CheckRelationshipPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioRenamePhase] = ConnectedAudioPhases.RenamePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductAndAddToCloudPhase] =
            ConnectedAudioPhases.ConfigureProductPhase();
        // This flow reuses the same add-to-account phase key as the Dratedex flow, mapped to the
        // common add-to-account component.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedDratedexAddToAccountPhase] = CommonPhases.AddToAccountPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioConfigureProductWithAccountPhase] =
            ConnectedAudioPhases.ConfigureProductWithAccountPhase();
        // The same DTS-check finalize phase is handled by the common finalize component here.
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioCheckDtsFinalizePhase] = CommonPhases.FinalizePhase();
    }
}
