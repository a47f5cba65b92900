/*
 * Builds the phase sequence for the Mozart sound system setup and picks a component for each
 * phase. The constructor passes the facade to the base class and sets PhaseFlowMapping from an
 * ordered list of fourteen phase types through CreatePhaseRelations. It then fills
 * PhaseToComponentMapping so that each of those fourteen types is keyed to a component from a
 * ConnectedAudioPhases or CommonPhases factory. Both mappings are filled before the constructor
 * returns.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class MozartSoundSystemSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public MozartSoundSystemSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            // CreatePhaseRelations receives the phases in this array's order, from Find through
            // Finalize, so moving, adding or removing an entry changes the flow. This constructor
            // gives a component only to the types it assigns below.
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.Find,
                ProductSetupPhaseTypes.CreateProduct,
                ProductSetupPhaseTypes.CheckRelationship,
                ProductSetupPhaseTypes.Asset,
                ProductSetupPhaseTypes.Wifi,
                ProductSetupPhaseTypes.Update,
                ProductSetupPhaseTypes.Rename,
                ProductSetupPhaseTypes.ColorPicker,
                ProductSetupPhaseTypes.StereoPair,
                ProductSetupPhaseTypes.SpatialInteractions,
                ProductSetupPhaseTypes.RoomCompensation,
                ProductSetupPhaseTypes.WirelessPowerLink,
                ProductSetupPhaseTypes.ConfigureProduct,
                ProductSetupPhaseTypes.Finalize
            });

            // Find is bound to MozartSoundSystemSetupInitializePhase, so this flow's first step
            // comes from a Mozart-specific factory rather than one shared with the other flows
            // here.
            PhaseToComponentMapping[ProductSetupPhaseTypes.Find] = ConnectedAudioPhases.MozartSoundSystemSetupInitializePhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.CreateProduct] = ConnectedAudioPhases.CreateProductPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.CheckRelationship] = ConnectedAudioPhases.CheckRelationshipPhase();
            // Asset is the only phase in this flow built from CommonPhases; every other phase here
            // comes from ConnectedAudioPhases.
            PhaseToComponentMapping[ProductSetupPhaseTypes.Asset] = CommonPhases.AssetPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Wifi] = ConnectedAudioPhases.WifiPhase();
            // Update and Finalize use the Mozart-named factories MozartUpdatePhase and
            // MozartFinalizePhase. The settings flows instead use UpdateFromSettingsPhase and
            // SettingsDonePhase.
            PhaseToComponentMapping[ProductSetupPhaseTypes.Update] = ConnectedAudioPhases.MozartUpdatePhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Rename] = ConnectedAudioPhases.RenamePhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.ColorPicker] = ConnectedAudioPhases.ColorPickerPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.StereoPair] = ConnectedAudioPhases.StereoPairPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.SpatialInteractions] = ConnectedAudioPhases.SpatialInteractionsPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.RoomCompensation] = ConnectedAudioPhases.RoomCompensationPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.WirelessPowerLink] = ConnectedAudioPhases.WirelessPowerLinkPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigureProduct] = ConnectedAudioPhases.ConfigureProductPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Finalize] = ConnectedAudioPhases.MozartFinalizePhase();
        }
    }
}
