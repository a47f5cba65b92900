/*
 * Builds a two-phase flow that runs ProductTutorial and then Finalize, binding each key to a
 * ConnectedAudioPhases component in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Models.ProductSetup.PhaseDefinitions;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class ProductTutorialFlowDefinition : ProductSetupFlowDefinition
    {
        public ProductTutorialFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.ProductTutorial,
                ProductSetupPhaseTypes.Finalize,
            });

            PhaseToComponentMapping[ProductSetupPhaseTypes.ProductTutorial] = ConnectedAudioPhases.ProductTutorialPhase();     
            // Finalize is bound to SettingsDonePhase, so the tutorial closes with the same
            // component as the settings flows, even though it uses the plain Finalize key.
            PhaseToComponentMapping[ProductSetupPhaseTypes.Finalize] = ConnectedAudioPhases.SettingsDonePhase();
        }
    }
}
