using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    /// <summary>
    /// Full setup flow for a remote system, ending with ownership registration and two closing
    /// phases.
    /// </summary>
    public class RemoteSystemSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public RemoteSystemSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            // Order matters: RegisterOwnership follows ConfigursolleDex, and Done precedes
            // Finalize.
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.CreatsolleDex,
                ProductSetupPhaseTypes.CheckRelationship,
                ProductSetupPhaseTypes.Asset,
                ProductSetupPhaseTypes.Wifi,
                ProductSetupPhaseTypes.Rename,
                ProductSetupPhaseTypes.ColorPicker,
                ProductSetupPhaseTypes.SetupRemotsolleDex,
                ProductSetupPhaseTypes.ConfigursolleDex,
                ProductSetupPhaseTypes.RegisterOwnership,
                ProductSetupPhaseTypes.Done,
                ProductSetupPhaseTypes.Finalize
            });

            PhaseToComponentMapping[ProductSetupPhaseTypes.CreatsolleDex] = ConnectedAudioPhases.CreatsolleDexPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.CheckRelationship] = ConnectedAudioPhases.CheckRelationshipPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Asset] = CommonPhases.AssetPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Wifi] = ConnectedAudioPhases.WifiPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.Rename] = ConnectedAudioPhases.RenamePhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.ColorPicker] = ConnectedAudioPhases.ColorPickerPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.SetupRemotsolleDex] = ConnectedAudioPhases.SetupRemotsolleDexPhase();
            PhaseToComponentMapping[ProductSetupPhaseTypes.ConfigursolleDex] = ConnectedAudioPhases.ConfigursolleDexPhase();
            // The ownership phase is handled by the shared add-to-account component.
            PhaseToComponentMapping[ProductSetupPhaseTypes.RegisterOwnership] = CommonPhases.AddToAccountPhase();
            // Done is bound to the component that determines finalisation, which runs before
            // Finalize.
            PhaseToComponentMapping[ProductSetupPhaseTypes.Done] = CommonPhases.DetermineFinalizePhase();
            // Finalize is bound to the shared done component.
            PhaseToComponentMapping[ProductSetupPhaseTypes.Finalize] = CommonPhases.DonePhase();
        }
    }
}
