/*
 * Describes the V22 setup as an ordered list of fourteen phase types and pairs each phase type
 * with the component that runs it. Components are drawn from the connected-audio, portable-audio
 * and common phase sets, and each phase type is assigned once.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Software.Products.ProductSetup.SetupPhase;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;

/// <summary>
/// Full setup flow for V22 products, with auto color and Chromecast steps after Wi-Fi.
/// </summary>
public class V22FlowDefinition : ProductSetupFlowDefinition
{
    /// <summary>
    /// Unlike the Stage sound bar flow, this flow adds AutoColor and Chromecast after Wifi and has
    /// no HowToUse step.
    /// </summary>
    public V22FlowDefinition(IPhasesFacade phasesFacade) : base(phasesFacade)
    {
        // Phases run in argument order; Done is the last step.
        PhaseFlowMapping = CreatePhaseRelations(
            ProductSetupPhaseTypes.Initialize,
            ProductSetupPhaseTypes.FindNearbyProducts,
            ProductSetupPhaseTypes.CheckRelationship,
            ProductSetupPhaseTypes.Wifi,
            ProductSetupPhaseTypes.AutoColor,
            ProductSetupPhaseTypes.Chromecast,
            ProductSetupPhaseTypes.TuneInSetup,
            ProductSetupPhaseTypes.SoftwareUpdate,
            ProductSetupPhaseTypes.Address,
            ProductSetupPhaseTypes.ConfigureProduct,
            ProductSetupPhaseTypes.AddToAccount,
            ProductSetupPhaseTypes.ConfigureProductWithAccount,
            ProductSetupPhaseTypes.Final,
            ProductSetupPhaseTypes.Done);

        // Initialize uses the V22-specific initialize component, while the next three phases use
        // the same components as the Stage sound bar flow.
        PhaseToComponentMapping[ProductSetupPhaseTypes.Initialize] = ConnectedAudioPhases.SetupInitializeV22Phase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.FindNearbyProducts] = ConnectedAudioPhases.CreateProductPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.CheckRelationship] = ConnectedAudioPhases.CheckRelationshipPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.Wifi] = ConnectedAudioPhases.WifiPhase();
        // AutoColor is the only phase here taken from the portable-audio set.
        PhaseToComponentMapping[ProductSetupPhaseTypes.AutoColor] = PortableAudioPhases.AutoColorPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.Chromecast] = ConnectedAudioPhases.ChromecastPhase();
        // TuneInSetup is served by the V22-specific Google Home completion component.
        PhaseToComponentMapping[ProductSetupPhaseTypes.TuneInSetup] = ConnectedAudioPhases.V22GoogleHomeCompletedPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.SoftwareUpdate] = ConnectedAudioPhases.UpdatePhase();
        // The Address phase type is filled by the color picker component, not by an address
        // component.
        PhaseToComponentMapping[ProductSetupPhaseTypes.Address] = ConnectedAudioPhases.ColorPickerPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigureProduct] = ConnectedAudioPhases.ConfigureProductPhase();
        // AddToAccount comes from the common set and sits between the two configure phases, which
        // use different connected-audio components.
        PhaseToComponentMapping[ProductSetupPhaseTypes.AddToAccount] = CommonPhases.AddToAccountPhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigureProductWithAccount] = ConnectedAudioPhases.ConfigureProductWithAccountPhase();
        // Done is in the flow, but this constructor sets no component for it here.
        PhaseToComponentMapping[ProductSetupPhaseTypes.Final] = CommonPhases.FinalizePhase();
    }
}
