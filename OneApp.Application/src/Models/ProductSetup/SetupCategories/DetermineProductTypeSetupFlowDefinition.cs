using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Short flow that finds out which kind of product is being set up before any product-specific flow
/// is chosen.
/// </summary>
public class DetermineProductTypeSetupFlowDefinition : ProductSetupFlowDefinition
{
    public DetermineProductTypeSetupFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // Hardware setup runs before type discovery, although the mappings below are written in
        // the opposite order.
        PhaseFlowMapping = CreatePhaseRelations(
        [
            ProductSetupPhaseTypes.ConnectedAudioInProductsAssetsPhase,
            ProductSetupPhaseTypes.ConnectedAudioHardwareSetupPhase,
            ProductSetupPhaseTypes.ConnectedAudioDiscoverTypePhase,
            ProductSetupPhaseTypes.ConnectedAudioSetupDonePhase
        ]);

        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioInProductsAssetsPhase] = CommonPhases.AssetPhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioDiscoverTypePhase] =
            ConnectedAudioPhases.DiscoverTypePhase();
        PhaseToComponentMapping[
            ProductSetupPhaseTypes.ConnectedAudioHardwareSetupPhase] =
            ConnectedAudioPhases.HardwareSetupPhase();
    }
}
