/*
 * Builds a two-phase flow, FindByIp followed by Finalize, and binds FindByIp to
 * ConnectedAudioPhases.FindByIpPhase in the constructor.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup.SetupCategories
{
    public class PostGoogleHomeSetupFlowDefinition : ProductSetupFlowDefinition
    {
        public PostGoogleHomeSetupFlowDefinition(IPhasesFacade phasesFacade) 
            : base(phasesFacade)
        {
            PhaseFlowMapping = CreatePhaseRelations(new ProductSetupPhaseTypes[]
            {
                ProductSetupPhaseTypes.FindByIp,
                ProductSetupPhaseTypes.Finalize,
            });
     
            // This flow begins at the FindByIp key rather than the Find key that starts the Mozart
            // flow, and FindByIpPhase supplies its first step.
            PhaseToComponentMapping[ProductSetupPhaseTypes.FindByIp] = ConnectedAudioPhases.FindByIpPhase();
        }
    }
}
