/*
 * Builds a two-step flow, PUCSetupDevice followed by PUCDone, and binds both steps to
 * ConnectedAudioPhases components in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories;


public class PUCSetupFlowDefinition : ProductSetupFlowDefinition
{
    public PUCSetupFlowDefinition(IPhasesFacade phasesFacade) 
        : base(phasesFacade)
    {
        PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
        {
            ProductSetupPhaseTypes.PUCSetupDevice,
            ProductSetupPhaseTypes.PUCDone,
        });

        // Both components come from PUC-named factories. Unlike the PUC intro flow, this one does
        // not end on SettingsDonePhase.
        PhaseToComponentMapping[ProductSetupPhaseTypes.PUCSetupDevice] = ConnectedAudioPhases.PUCSetupDevicePhase();
        PhaseToComponentMapping[ProductSetupPhaseTypes.PUCDone] = ConnectedAudioPhases.PUCDonePhase();
    }
}
