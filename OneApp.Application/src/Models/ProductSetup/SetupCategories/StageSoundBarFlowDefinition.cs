/*
 * Defines the full thirteen-phase first-time setup for this sound bar, running from initialization
 * through nearby-product search, relationship check, Wi-Fi, software update and account linking to
 * finalization and done. The constructor passes the phase order to CreatePhaseRelations in
 * sequence, then assigns a component to each phase type. Every phase in the order has a component
 * here, so a phase added to the order also needs a matching mapping line.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Software.Products.ProductSetup.SetupPhase;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

public class StageSoundBarFlowDefinition : ProductSetupFlowDefinition
{
    public StageSoundBarFlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(
            ProductSetupPhaseTypes.Initialize,
            ProductSetupPhaseTypes.FindNearbyProducts,
            ProductSetupPhaseTypes.CheckRelationship,
            ProductSetupPhaseTypes.Wifi,
            ProductSetupPhaseTypes.TuneInSetup,
            ProductSetupPhaseTypes.SoftwareUpdate,
            ProductSetupPhaseTypes.Address,
            ProductSetupPhaseTypes.HowToUse,
            ProductSetupPhaseTypes.ConfigureProduct,
            ProductSetupPhaseTypes.AddToAccount,
            ProductSetupPhaseTypes.ConfigureProductWithAccount,
            ProductSetupPhaseTypes.Final,
            ProductSetupPhaseTypes.Done);

        PhaseToComponentMapping[ProductSetupPhaseTypes.Initialize] = ConnectedAudioPhases.StageSoundBarInitializePhase();
        // The FindNearbyProducts slot runs the create-product component.
        PhaseToComponentMapping[ProductSetupPhaseTypes.FindNearbyProducts] = ConnectedAudioPhases.CreateProductPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.CheckRelationship] = ConnectedAudioPhases.CheckRelationshipPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.Wifi] = ConnectedAudioPhases.WifiPhase();
        // A phase type only fixes the slot in the order; the assigned component decides what that
        // step runs, so here the TuneInSetup slot runs GoogleHomeCompletedPhase.
        PhaseToComponentMapping[ProductSetupPhaseTypes.TuneInSetup] = ConnectedAudioPhases.GoogleHomeCompletedPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.SoftwareUpdate] = ConnectedAudioPhases.UpdatePhase();
        // In the same way, the Address slot runs the color picker component, and the HowToUse slot
        // below runs the speaker position component.
        PhaseToComponentMapping[ProductSetupPhaseTypes.Address] = ConnectedAudioPhases.ColorPickerPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.HowToUse] = ConnectedAudioPhases.SpeakerPositionPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigureProduct] = ConnectedAudioPhases.ConfigureProductPhase();
        // Account linking and the final Done step use the shared CommonPhases components, while
        // the other steps come from ConnectedAudioPhases.
        PhaseToComponentMapping[ProductSetupPhaseTypes.AddToAccount] = CommonPhases.AddToAccountPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigureProductWithAccount] = ConnectedAudioPhases.ConfigureProductWithAccountPhase();
        // Final uses the DRATEDEX2 finalize component rather than the common one.
        PhaseToComponentMapping[ProductSetupPhaseTypes.Final] = ConnectedAudioPhases.DRATEDEX2FinalizePhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.Done] = CommonPhases.DonePhase();
    }
}
