/*
 * Builds the eleven-phase setup flow for a remote system, from CreateProduct through Finalize. The
 * constructor passes the facade to the base class and sets PhaseFlowMapping from the ordered list
 * through CreatePhaseRelations. It then assigns a component to each of the eleven listed types,
 * mixing ConnectedAudioPhases and CommonPhases factories.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class RemoteSystemSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public RemoteSystemSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            // The sequence starts at CreateProduct with no Find phase before it. It adds
            // SetupRemoteProduct, RegisterOwnership and Done, which the Mozart flow does not list.
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.CreateProduct,
                ProductSetupPhaseTypes.CheckRelationship,
                ProductSetupPhaseTypes.Asset,
                ProductSetupPhaseTypes.Wifi,
                ProductSetupPhaseTypes.Rename,
                ProductSetupPhaseTypes.ColorPicker,
                ProductSetupPhaseTypes.SetupRemoteProduct,
                ProductSetupPhaseTypes.ConfigureProduct,
                ProductSetupPhaseTypes.RegisterOwnership,
                ProductSetupPhaseTypes.Done,
                ProductSetupPhaseTypes.Finalize
            });

            PhaseToComponentMapping[ProductSetupPhaseTypes.CreateProduct] = ConnectedAudioPhases.CreateProductPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.CheckRelationship] = ConnectedAudioPhases.CheckRelationshipPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Asset] = CommonPhases.AssetPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Wifi] = ConnectedAudioPhases.WifiPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Rename] = ConnectedAudioPhases.RenamePhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.ColorPicker] = ConnectedAudioPhases.ColorPickerPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.SetupRemoteProduct] = ConnectedAudioPhases.SetupRemoteProductPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigureProduct] = ConnectedAudioPhases.ConfigureProductPhase();
            // RegisterOwnership, Done and Finalize all come from CommonPhases. Done is bound to
            // DetermineFinalizePhase and Finalize to DonePhase, so the key names and the factory
            // names do not line up one to one.
            PhaseToComponentMapping[ProductSetupPhaseTypes.RegisterOwnership] = CommonPhases.AddToAccountPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Done] = CommonPhases.DetermineFinalizePhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Finalize] = CommonPhases.DonePhase();
        }
    }
}
